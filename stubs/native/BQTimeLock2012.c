/* Stand-in for the host program's native licence DLL, BQTimeLock2012.dll (see README).
 * The real licence check can't be had here, and no key is made: IsRegKeyOK always refuses (non-zero),
 * so only the evaluation pairs that BQConnect itself knows start the SDK. */

int IsRegKeyOK(const char *RegKey, const char *CompanyName, const char *AppCode, const char *AppChars)
{
	(void)RegKey; (void)CompanyName; (void)AppCode; (void)AppChars;
	return 1;
}
