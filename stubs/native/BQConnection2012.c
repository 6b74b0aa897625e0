/* Stand-in for the host program's native DLL BQConnection2012.dll (see README), which reads the default
 * data file from the Windows registry. Here the data file's path comes from the environment variable
 * BQ_DATABASE; the connection string is the Jet one that BQConnect.Connect(string) builds. The buffers are
 * the StringBuilders that BQConnect passes, each 255 characters. */
#include <stdio.h>
#include <stdlib.h>

#define BUFFER_SIZE 255

int GetDBConnectString(const char *strAppTitle, const char *strAppPath, char *strConnectionString,
	char *strDBFilePath, char *strErrMsg, char *strRegKeySearched)
{
	const char *path = getenv("BQ_DATABASE");
	(void)strAppTitle; (void)strAppPath;
	snprintf(strRegKeySearched, BUFFER_SIZE, "%s", "BQ_DATABASE");
	if (path == NULL || path[0] == '\0')
	{
		snprintf(strErrMsg, BUFFER_SIZE, "%s", "No default data file: the environment variable BQ_DATABASE is not set.");
		return 1;
	}
	snprintf(strConnectionString, BUFFER_SIZE, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=%s;Jet OLEDB:Database Password=admin;", path);
	snprintf(strDBFilePath, BUFFER_SIZE, "%s", path);
	return 0;
}
