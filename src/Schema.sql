-- The data file's tables and the columns that the SDK reads and writes, with the two rows that every data
-- file holds. Make a data file with: sqlite3 BQDemo.mdb < src/Schema.sql
-- Types: -1/0 flags are INTEGER; GUID columns hold the GUID as lower-case text without braces.

CREATE TABLE Company (CoName VARCHAR(100));
CREATE TABLE Miscellaneous (VersionNum VARCHAR(10));

CREATE TABLE BQSTable (ParamName VARCHAR(100) PRIMARY KEY, ParamValue VARCHAR(255));

CREATE TABLE AccountList (
	AccountID VARCHAR(50) PRIMARY KEY, AccountName VARCHAR(65), AccountDesc VARCHAR(255), AccountTypeID INTEGER,
	ParentAccountID VARCHAR(50), OpenBalance DOUBLE, OpenBalanceDate DATETIME, IsInActive INTEGER NOT NULL DEFAULT 0);

CREATE TABLE CurrencyMultiplier (
	CurrencyID GUID PRIMARY KEY, Country VARCHAR(64), CurrentMultiplier INTEGER, CurrencySymbol VARCHAR(10),
	DecimalChar VARCHAR(1), SeparatorChar VARCHAR(1), LastUpdated DATETIME, CountryCode VARCHAR(5));

CREATE TABLE Client (
	ClientID VARCHAR(65) PRIMARY KEY, ClientCity VARCHAR(45), ClientCompany VARCHAR(55), ClientCountry VARCHAR(35),
	ClientEmail VARCHAR(255), ClientFax VARCHAR(25), ClientFedID VARCHAR(9), ClientFName VARCHAR(45), ClientLName VARCHAR(45),
	ClientMainExt VARCHAR(5), ClientMainFax VARCHAR(25), ClientMainPhone VARCHAR(25), ClientMainSalt VARCHAR(11), ClientMemo TEXT,
	ClientMI VARCHAR(1), ClientPhone VARCHAR(25), ClientSince DATETIME, ClientState VARCHAR(3), ClientStreet VARCHAR(55),
	ClientStreet2 VARCHAR(55), ClientURL VARCHAR(75), ClientZip VARCHAR(10), MainExpenseTax DOUBLE, MainServiceTax DOUBLE,
	MobileNumber VARCHAR(25), Status VARCHAR(20), EmployeeID VARCHAR(65), LastUpdated DATETIME,
	FSID VARCHAR(10), FSExpID VARCHAR(10), DefaultGroupID VARCHAR(15) DEFAULT 'ALL');
CREATE TABLE ClientGroupDetail (CGDetailID GUID PRIMARY KEY, ClientID VARCHAR(65), CGID VARCHAR(15), LastUpdated DATETIME);

CREATE TABLE Activity (
	ActivityID VARCHAR(31) PRIMARY KEY, ActivityCode VARCHAR(15), ActivitySub VARCHAR(15), ActivityBillable INTEGER,
	AC_CostRate DOUBLE, AC_BillRate DOUBLE, OTBR DOUBLE, ActivityDescription VARCHAR(100), AC_Memo TEXT, AC_MinHours DOUBLE,
	Tax1_Rate DOUBLE, Tax2_Rate DOUBLE, Tax3_Rate DOUBLE, IsInActive INTEGER, LastUpdated DATETIME,
	DefaultGroupID VARCHAR(15) DEFAULT 'ALL');
CREATE TABLE ActivityGroupDetail (AGDetailID GUID PRIMARY KEY, ActivityID VARCHAR(31), AGID VARCHAR(15), LastUpdated DATETIME);

CREATE TABLE Employee (
	EmployeeID VARCHAR(65) PRIMARY KEY, EmpLName VARCHAR(45), EmpMI VARCHAR(1), EmpFName VARCHAR(45), EmpSSN VARCHAR(20),
	EmpTitle VARCHAR(30), EmpStreet VARCHAR(55), EmpStreet2 VARCHAR(55), EmpCity VARCHAR(45), EmpState VARCHAR(3),
	EmpContact VARCHAR(50), EmpContactRelation VARCHAR(22), EmpDateHired DATETIME, EmpBillRate DOUBLE, EmpCostRate DOUBLE,
	EmpMemo TEXT, EmpOTCostRate DOUBLE, EmpOTBillRate DOUBLE, EmpDepartment VARCHAR(50), EmpDateReleased DATETIME,
	EmpContactPhone VARCHAR(25), EPSalary DOUBLE, EPPayPeriod VARCHAR(25), EPDateLastRaise DATETIME, EmpSalt VARCHAR(4),
	EmpHPhone VARCHAR(25), EmpHFax VARCHAR(25), EmpEmail VARCHAR(255), Status VARCHAR(20), EmpCountry VARCHAR(35),
	MobileNumber VARCHAR(25), EmpZip VARCHAR(10), IsSub INTEGER NOT NULL DEFAULT 0, OverheadFactor DOUBLE DEFAULT 1,
	LastUpdated DATETIME, EmpNSS VARCHAR(20), LoginID VARCHAR(50), AutoApproveTime INTEGER, AutoApproveExpense INTEGER,
	ReminderFor VARCHAR(65), DefaultGroupID VARCHAR(15) DEFAULT 'ALL', CurrencyID GUID);
CREATE TABLE EmployeeGroupDetail (EGDetailID GUID PRIMARY KEY, EmployeeID VARCHAR(65), EGID VARCHAR(15), LastUpdated DATETIME);
CREATE TABLE SecurityTable (EmployeeID VARCHAR(65));
CREATE TABLE EmployeeControl (EmployeeID VARCHAR(65));
CREATE TABLE VendorBill (VendorID VARCHAR(65));
CREATE TABLE PurchaseOrder (VendorID VARCHAR(65));

CREATE TABLE Project (
	ProjectID VARCHAR(65) PRIMARY KEY, ProjectCode VARCHAR(54), ProjectPhase VARCHAR(10), ProjectName VARCHAR(50),
	ProjectStreet VARCHAR(55), ProjectCity VARCHAR(45), ProjectZip VARCHAR(10), ProjectCountry VARCHAR(35),
	PhaseDescription VARCHAR(50), ProjectMemo TEXT, ClientID VARCHAR(65), EmployeeID VARCHAR(65), ParentProjectID VARCHAR(65),
	ProjectStatus VARCHAR(20), ProjectConType VARCHAR(25), ProjectBillSchedFreq VARCHAR(25), ProjectIsPhase INTEGER DEFAULT 0,
	MainExpenseTax DOUBLE, MainServiceTax DOUBLE, ProjectConAmt DOUBLE, ProjectCost DOUBLE, ProjectExpAmt DOUBLE,
	ProjectServAmt DOUBLE, ProjectBillSchedRecurrAmt DOUBLE, FixedFee DOUBLE, FixedFeePercentage DOUBLE,
	TEMemoRequired INTEGER DEFAULT 0, ELMemoRequired INTEGER DEFAULT 0, PreventEL INTEGER DEFAULT 0,
	ShowACTSummary INTEGER DEFAULT 0, ShowGST INTEGER DEFAULT 0, DefaultGroupID VARCHAR(15) DEFAULT 'ALL',
	MinimumRetainer DECIMAL, UseBudgetComparison INTEGER DEFAULT 0, DueDate DATETIME, ProjectStartDate DATETIME,
	LastUpdated DATETIME);
CREATE TABLE ProjectGroupDetail (PGDetailID GUID PRIMARY KEY, ProjectID VARCHAR(65), PGID VARCHAR(15), LastUpdated DATETIME);

CREATE TABLE TimeEntry (
	TEID GUID PRIMARY KEY, EmployeeID VARCHAR(65), ProjectID VARCHAR(65), ProjectName VARCHAR(50), ActivityID VARCHAR(31),
	TEDescription VARCHAR(100), TEMemo TEXT, TEDate DATETIME, TEBill INTEGER DEFAULT -1, TEHours DOUBLE, aHours DOUBLE,
	TEBillRate DOUBLE, TECostRate DOUBLE, TEBillStatus VARCHAR(1), TEPosted INTEGER, ApprovalStatus INTEGER,
	ApprovedBy VARCHAR(65), ShowMemoOnInvoice INTEGER DEFAULT -1, StartTime INTEGER, StopTime INTEGER, LastUpdated DATETIME,
	isSub INTEGER, CreatedOn DATETIME, Classification VARCHAR(50), IncomeAccountID VARCHAR(50), ExpenseAccountID VARCHAR(50),
	VendorBillID GUID, ExpID VARCHAR(31));

CREATE TABLE Expense (
	ExpID VARCHAR(31) PRIMARY KEY, ExpCode VARCHAR(15), ExpSub VARCHAR(15), ExpDescription VARCHAR(100), Exp_Memo TEXT,
	ExpCost DOUBLE, ExpMarkup DOUBLE, ExpBillable INTEGER, IsProduct INTEGER, Reimbursable INTEGER, IsInActive INTEGER,
	Tax1_Rate DOUBLE, Tax2_Rate DOUBLE, Tax3_Rate DOUBLE, LastUpdated DATETIME, PurchaseTaxRate DOUBLE,
	DefaultGroupID VARCHAR(15) DEFAULT 'ALL');
CREATE TABLE ExpenseGroupDetail (XGDetailID GUID PRIMARY KEY, ExpID VARCHAR(31), XGID VARCHAR(15), LastUpdated DATETIME);

CREATE TABLE ExpenseLog (
	ELID GUID PRIMARY KEY, EmployeeID VARCHAR(65), ProjectID VARCHAR(65), ExpID VARCHAR(31), ELDescription VARCHAR(100),
	ELCost DOUBLE, ELMarkup DOUBLE, ELChgAmt DOUBLE, ELUnits DOUBLE, ELTax1 DOUBLE, ELTax2 DOUBLE, ELTax3 DOUBLE,
	ELBillable INTEGER, ELPaid INTEGER, ELPosted INTEGER, Reimbursable INTEGER, IsProduct INTEGER,
	ShowMemoOnInvoice INTEGER DEFAULT -1, ELMemo TEXT, ELBilled VARCHAR(1), ELDate DATETIME, ApprovedBy VARCHAR(65),
	ApprovalStatus INTEGER, TransactionID GUID, LastUpdated DATETIME, ELMemoFlag INTEGER, ELTaxFlag INTEGER, isSub INTEGER,
	CreatedOn DATETIME, Classification VARCHAR(50), PurchaseTaxRate DOUBLE, CurrencyID GUID, CurrencyMultiplier DOUBLE,
	IncomeAccountID VARCHAR(50), ExpenseAccountID VARCHAR(50), ELCostForeign DOUBLE);

CREATE TABLE TransactionTable (
	TransactionID GUID PRIMARY KEY, ClientID VARCHAR(65), ProjectID VARCHAR(65), TransactionInvNum VARCHAR(95),
	TransactionDate DATETIME, InvoiceDate DATETIME, TransactionInvDateFrom DATETIME, TransactionInvDateTo DATETIME,
	TransactionInvBillAmt DOUBLE, TransactionManInvPaidToday DOUBLE, ServiceAmt DOUBLE, ExpAmt DOUBLE, ServiceTaxAmt DOUBLE,
	ExpTaxAmt DOUBLE, MainServiceTaxAmt DOUBLE, MainExpenseTaxAmt DOUBLE, TransactionManInv INTEGER,
	TransactionJointInv INTEGER DEFAULT 0, TransactionInvSendBillFlag VARCHAR(1), LastUpdated DATETIME, EmployeeID VARCHAR(65),
	ReferenceNum VARCHAR(50), RFNumber VARCHAR(50), LastPrintedOn DATETIME, LastEmailedOn DATETIME,
	IsDraft INTEGER NOT NULL DEFAULT 0, PayID GUID, InvRetainerAmtApplied DOUBLE, TransactionPayAmtApplied DOUBLE,
	TransactionPayLateFeeRecd DOUBLE, TransactionManInvMiscAmt DOUBLE, TransactionInvDiscount DOUBLE);

CREATE TABLE Payment (
	PayID GUID PRIMARY KEY, PayDate DATETIME, PayAmt DOUBLE, PayMethod VARCHAR(1), PayRef VARCHAR(60), PayMemo VARCHAR(255),
	PayNotes VARCHAR(255), PayRetainer INTEGER DEFAULT 0, ClientID VARCHAR(65), PayEnteredBy VARCHAR(65), LastUpdated DATETIME,
	PayLastModifiedOn DATETIME);

INSERT INTO Company (CoName) VALUES ('XYZ Consulting Corporation');
INSERT INTO Miscellaneous (VersionNum) VALUES ('13');
