-- The program's database, in MariaDB's dialect, for a server that runs with sql_mode=MSSQL and
-- lower_case_table_names=1. Loaded with the command-line client: mariadb tms < schema.sql
-- Every table and column the program's SQL reads or writes, typed from the values the code passes:
-- text as VARCHAR, amounts and quantities as DECIMAL, dates the code passes as DateTime as DATETIME.
-- Where the code uses one table under two names, the second name is an updatable view of the first.
-- The licence server's LICENSE_ACTIVE and the central server's TELRONO_ADMINNO (and the central
-- columns of TELRONO_ACTIVEFEATURE) live on those servers, not here.

-- ---------------------------------------------------------------------------------------------
-- Company, sessions, users
-- ---------------------------------------------------------------------------------------------

-- The company this database belongs to. LOGIN reads the first row; the bill screens take the
-- row with User_Level 'T' as the default firm.
CREATE TABLE TELRONO_ORGANIZATION (
  Organization_Name VARCHAR(100),
  Location          VARCHAR(100),
  User_Level        VARCHAR(20),
  Expiry_Date       VARCHAR(255),   -- cipher text of a dd/MM/yyyy date
  Phone_No          VARCHAR(50),
  Mobile_No         VARCHAR(50),
  Supervisor_PWD    VARCHAR(255),   -- cipher text
  CPrintText        VARCHAR(500)
);
CREATE VIEW PCSNP_ORGANIZATION AS SELECT * FROM TELRONO_ORGANIZATION;

-- The firms (sub-firms) a bill can be made out for, with their contact details for the prints.
CREATE TABLE TELRONO_FIRM (
  Organization_Name VARCHAR(100),
  Phone_No          VARCHAR(50),
  Mobile_No         VARCHAR(50),
  Email_Id          VARCHAR(100),
  TIN_No            VARCHAR(50),
  CST_No            VARCHAR(50),
  MSME_No           VARCHAR(50),
  PAN_No            VARCHAR(50)
);
CREATE VIEW PCSNP_FIRM AS SELECT * FROM TELRONO_FIRM;

-- Bill header and footer of each sub-firm. PRINTIMAGE goes through Convert.ToBoolean.
CREATE TABLE TELRONO_HEADERFOOTER (
  SUBFIRM    VARCHAR(100),
  BILLHEADER VARCHAR(1000),
  BILLFOOTER VARCHAR(1000),
  OTHERINFO  VARCHAR(1000),
  IMAGEPATH  VARCHAR(500),
  PRINTIMAGE TINYINT(1) NOT NULL DEFAULT 0,
  LOGOIMAGE  LONGBLOB
);

-- Financial years; the one with Status 'True' is preselected at sign-in.
CREATE TABLE TELRONO_SESSION (
  Session VARCHAR(20),
  Status  VARCHAR(10)
);

-- Users. User_Id is kept plain or as its EDPassword cipher text (sign-in and logout match
-- either); Password is always the EDPassword cipher text. Type: 'Admin', 'T', 'User'.
CREATE TABLE TELRONO_LOGIN (
  User_Id  VARCHAR(100),
  Password VARCHAR(255),
  Type     VARCHAR(20),
  Status   VARCHAR(20),
  Logged   VARCHAR(5)
);

-- Menu permissions of non-admin users; IsTrue is read with bool.Parse.
CREATE TABLE PCSNP_USERPERMISSION (
  UserId   VARCHAR(100),
  MenuName VARCHAR(100),
  IsActive VARCHAR(10),
  IsTrue   VARCHAR(10)
);

-- Modules switched on for this installation; Active is 'True' or 'False'.
CREATE TABLE TELRONO_ACTIVEFEATURE (
  Module_Name VARCHAR(100),
  Active      VARCHAR(10),
  Firm        VARCHAR(100)
);

-- Which of two alternative screens a menu opens (FormType 'PURCHASE ENTRY').
CREATE TABLE PCSNP_DEFAULTFORM (
  FormName VARCHAR(100),
  FormType VARCHAR(100)
);

-- This machine's enrolment, written only by registration. The values are cipher texts.
CREATE TABLE AUTOENROLL (
  Machine_Name         VARCHAR(100),
  MachineUId           VARCHAR(255),
  MachineUIdBckUp      VARCHAR(255),
  Enroll_No            VARCHAR(255),
  Location             VARCHAR(100),
  Firm                 VARCHAR(100),
  Status               VARCHAR(255),
  ExpiryDate           VARCHAR(255),
  BegDays              INT,
  BalAmount            VARCHAR(50),
  Message              VARCHAR(1000),
  ActiveFlash          VARCHAR(255),
  ActiveSms            VARCHAR(255),
  UActive              VARCHAR(255),
  LFTLIC               VARCHAR(255),
  ActiveInfo           VARCHAR(255),
  ActiveFTPInfo        VARCHAR(255),
  ActiveAdminLicF      VARCHAR(255),
  ActiveExpMsg         VARCHAR(255),
  ActiveFeatures       VARCHAR(255),
  ActiveAttributes     VARCHAR(255),
  ActiveDbConfig       VARCHAR(255),
  ActiveSeries         VARCHAR(255),
  ActiveReferenceSetup VARCHAR(255)
);

-- ---------------------------------------------------------------------------------------------
-- Settings and masters
-- ---------------------------------------------------------------------------------------------

-- Bill round-off: RoundOffValue is the paise threshold, Value_Type 'Low', 'Both' or 'High'.
CREATE TABLE PCSNP_ROUNDOFF (
  RoundOffTax   DECIMAL(18,2),
  RoundOffValue DECIMAL(18,2),
  Tax_Type      VARCHAR(20),
  Value_Type    VARCHAR(20)
);

-- Names offered in the type combos: TYPE 'TRIP ENTRY' (TH_EntryType) and 'TRIP' (TH_TripType).
CREATE TABLE PCSNP_TYPEID (
  TYPENAME VARCHAR(100),
  TYPE     VARCHAR(50)
);

-- Ledgers (parties). CustomerType 'DRIVER' marks the drivers' ledgers.
CREATE TABLE TELRONO_PARTYMASTER (
  PartyId      VARCHAR(50),
  PartyName    VARCHAR(200),
  Address      VARCHAR(500),
  Area         VARCHAR(100),
  City         VARCHAR(100),
  State        VARCHAR(100),
  StateCode    VARCHAR(10),
  Pincode      VARCHAR(20),
  PanNo        VARCHAR(20),
  GSTIN        VARCHAR(20),
  MobileNo     VARCHAR(50),
  CustomerType VARCHAR(50)
);

-- Materials and their bag weight in kg.
CREATE TABLE TELRONO_PARTICULAR (
  Particular VARCHAR(100),
  PBKG       DECIMAL(18,2),
  Active     TINYINT NOT NULL DEFAULT 1
);

-- Locations.
CREATE TABLE TELRONO_LOCATION (
  Location VARCHAR(100),
  DefLoc   TINYINT NOT NULL DEFAULT 0,
  Active   TINYINT NOT NULL DEFAULT 1
);

-- Vehicles, their type and the expiry dates of their documents (SP_VEHICLEEXPIREINFO, and the
-- VEHICLE look-up of SP_LEDGERKEYUP).
CREATE TABLE VEHICLEMASTER (
  VehicleId       INT AUTO_INCREMENT PRIMARY KEY,
  VehicleNo       VARCHAR(50),
  VehicleType     VARCHAR(50),
  OwnerName       VARCHAR(200),
  InsuranceExpiry DATE,
  FitnessExpiry   DATE,
  PermitExpiry    DATE,
  TaxExpiry       DATE,
  PollutionExpiry DATE,
  Status          VARCHAR(10) DEFAULT 'C'
);

-- Routes, distances and fares. TYPE tells the kind of row: 'KMGROUP', 'KMRATE', 'KMLOCATION',
-- 'FRLOCATION'.
CREATE TABLE TELRONO_ROUTE (
  GROUPID        VARCHAR(50),
  GROUPNO        VARCHAR(50),
  VEHICLETYPE    VARCHAR(50),
  CENTRELOCATION VARCHAR(100),
  FROMLOCATION   VARCHAR(100),
  TOLOCATION     VARCHAR(100),
  TRVP           DECIMAL(18,2),
  TRFP           DECIMAL(18,2),
  TRTP           DECIMAL(18,2),
  DISTANCE       DECIMAL(18,2),
  UNLOADING      DECIMAL(18,2),
  FAIR           DECIMAL(18,2),
  TRIPTYPE       VARCHAR(100),
  TYPE           VARCHAR(20)
);
CREATE VIEW PCSNP_ROUTE AS SELECT * FROM TELRONO_ROUTE;

-- ---------------------------------------------------------------------------------------------
-- Transactions
-- ---------------------------------------------------------------------------------------------

-- Every trip, challan, bill line, receivable and voucher row; TH_Type tells which ('Trip',
-- 'RR TRIP', 'BILL', 'ARBILL', 'CLAIM', 'RECEIPT', 'PAYMENT' ...). TH_THStatus 'C' current,
-- 'D' deleted. Session, SubFirm and Firm scope each row.
CREATE TABLE TELRONO_TRIPHISTORY (
  TH_ID              INT AUTO_INCREMENT PRIMARY KEY,
  TH_Prefix          VARCHAR(30),
  TH_No              VARCHAR(60),
  TH_ARReceiptNo     VARCHAR(60),
  TH_Date            DATETIME,
  TH_ENTRYDATE       DATETIME,
  TH_BillToId        VARCHAR(50),
  TH_BillToName      VARCHAR(200),
  TH_PType           VARCHAR(50),
  TH_Month           VARCHAR(20),
  TH_Year            VARCHAR(10),
  TH_FromMonth       VARCHAR(20),
  TH_FromYear        VARCHAR(10),
  TH_ToMonth         VARCHAR(20),
  TH_ToYear          VARCHAR(10),
  TH_FromWP          DATETIME,
  TH_ToWP            DATETIME,
  TH_BiltyDate       DATETIME,
  TH_BiltyNo         VARCHAR(60),
  TH_ChallanNo       VARCHAR(60),
  TH_PahunchNo       VARCHAR(60),
  TH_InwardInvoiceNo VARCHAR(60),
  TH_Wagon           VARCHAR(60),
  TH_PosId           VARCHAR(50),
  TH_GN              VARCHAR(50),
  TH_HSNSAC          VARCHAR(20),
  TH_VehicleNo       VARCHAR(50),
  TH_VehicleType     VARCHAR(50),
  TH_DriverId        VARCHAR(50),
  TH_DriverName      VARCHAR(200),
  TH_FPartyId        VARCHAR(50),
  TH_FPartyName      VARCHAR(200),
  TH_TPartyId        VARCHAR(50),
  TH_TPartyName      VARCHAR(200),
  TH_CLocation       VARCHAR(100),
  TH_FLocation       VARCHAR(100),
  TH_TLocation       VARCHAR(100),
  TH_DropLocation    VARCHAR(100),
  TH_TMaterial       VARCHAR(100),
  TH_BAGKG           DECIMAL(18,2),
  TH_BAG             DECIMAL(18,2),
  TH_ISSUEBAG        DECIMAL(18,2),
  TH_Weight          DECIMAL(18,3),
  TH_IssueWeight     DECIMAL(18,3),
  TH_CFT             DECIMAL(18,2),
  TH_QUANTITY        DECIMAL(18,3),
  TH_KMDIST          DECIMAL(18,2),
  TH_ACTKM           DECIMAL(18,2),
  TH_KattRate        DECIMAL(18,2),
  TH_KattAmt         DECIMAL(18,2),
  TH_LoadingRate     DECIMAL(18,2),
  TH_LoadingAmount   DECIMAL(18,2),
  TH_UnLoadingRate   DECIMAL(18,2),
  TH_UnLoadingAmount DECIMAL(18,2),
  TH_DriverTripAmt   DECIMAL(18,2),
  TH_Fooding         DECIMAL(18,2),
  TH_Chabeni         DECIMAL(18,2),
  TH_Dala            DECIMAL(18,2),
  TH_OtherCharge     DECIMAL(18,2),
  TH_GROSSAMOUNT     DECIMAL(18,2),
  TH_EXTRALABEL1     VARCHAR(100),
  TH_EXPENSESAL      VARCHAR(10),
  TH_EXPENSES        DECIMAL(18,2),
  TH_EXTRALABEL2     VARCHAR(100),
  TH_HAULTINGAL      VARCHAR(10),
  TH_HAULTING        DECIMAL(18,2),
  TH_EXTRALABEL3     DECIMAL(18,2),   -- the other-charge percentage
  TH_EXTRAAL         VARCHAR(10),     -- the other-charge sign
  TH_EXTRA           DECIMAL(18,2),
  TH_ROUNDOFF        DECIMAL(18,2),
  TH_GROSSAMOUNTDISC DECIMAL(18,2),
  TH_TDSPER          DECIMAL(18,2),
  TH_TDSAMT          DECIMAL(18,2),
  TH_TDSROUNDOFF     DECIMAL(18,2),
  TH_AMOUNT          DECIMAL(18,2),
  TH_PREVBALAMOUNT   DECIMAL(18,2),
  TH_BALAMOUNT       DECIMAL(18,2),
  TH_DR              DECIMAL(18,2),
  TH_CR              DECIMAL(18,2),
  TH_Trip            VARCHAR(5),
  TH_Match           VARCHAR(5),
  TH_CTB             VARCHAR(5),      -- 'Y' once the challan is billed
  TH_CTBNo           VARCHAR(60),
  TH_CTBDate         DATETIME,
  TH_ERTripRemark    VARCHAR(500),
  TH_REMARK          VARCHAR(500),
  TH_EntryType       VARCHAR(50),
  TH_TripType        VARCHAR(50),
  TH_GenType         VARCHAR(50),
  TH_BillType        VARCHAR(50),
  TH_Type            VARCHAR(50),
  TH_THStatus        VARCHAR(5),
  TH_AddDate         DATETIME,
  TH_ModifyDate      DATETIME,
  TH_Uid             VARCHAR(100),
  TH_MUid            VARCHAR(100),
  TH_CUid            VARCHAR(100),
  Session            VARCHAR(20),
  SubFirm            VARCHAR(100),
  Firm               VARCHAR(100),
  KEY TH_NoKey (TH_No),
  KEY TH_ChallanNoKey (TH_ChallanNo),
  KEY TH_BiltyNoKey (TH_BiltyNo)
);
CREATE VIEW PCSNP_TRIPHISTORY AS SELECT * FROM TELRONO_TRIPHISTORY;

-- Expenses of a rake (RRNO = the RR entry's TH_No); Type is the centre ('PCF', 'IFFCO' ...).
CREATE TABLE TELRONO_RREXPENSES (
  RRNO         VARCHAR(60),
  ExpensesType VARCHAR(100),
  BAG          DECIMAL(18,2),
  RATE         DECIMAL(18,2),
  TOTALAMOUNT  DECIMAL(18,2),
  Type         VARCHAR(50),
  Status       VARCHAR(5),
  Session      VARCHAR(20),
  SubFirm      VARCHAR(100),
  Firm         VARCHAR(100)
);
CREATE VIEW PCSNP_RREXPENSES AS SELECT * FROM TELRONO_RREXPENSES;

-- Settlement vouchers (receipts, payments and their settlements).
CREATE TABLE TELRONO_SETTBILLMASTER (
  SETTBILLPREFIX VARCHAR(30),
  SETTBILLNO     VARCHAR(60),
  SETTBILLDATE   DATETIME,
  SETTDBTYPE     VARCHAR(50),
  SETTBILLMODE   VARCHAR(50),
  SETTBILLAMOUNT DECIMAL(18,2),
  SETTFORM       VARCHAR(50),
  SETTBILLSTATUS VARCHAR(50),
  SESSION        VARCHAR(20),
  SUBFIRM        VARCHAR(100),
  FIRM           VARCHAR(100)
);

-- ---------------------------------------------------------------------------------------------
-- Stored procedures. Parameters are named as the callers' SqlParameters without '@'. Inside the
-- bodies every column is qualified, as a bare name that matches a parameter means the parameter.
-- ---------------------------------------------------------------------------------------------

DELIMITER //

-- The next number of a series: one above the highest number among the saved rows of that kind
-- (Transaction_Description 'Bill' = TH_Type 'BILL' rows, 'Claim' = TH_Type 'CLAIM' rows, deleted
-- ones included, so a number is never given twice) in the session, sub-firm and firm; 1 when
-- there is none. Claim form A lines are 'BILL' rows that carry a claim number and are left out.
-- The number is taken from TH_No after the row's prefix.
CREATE PROCEDURE NEXTSERIESNO(IN Transaction_Description VARCHAR(50), IN Session VARCHAR(20),
                              IN SubFirm VARCHAR(100), IN Firm VARCHAR(100), OUT NextNo BIGINT)
BEGIN
  SELECT IFNULL(MAX(CAST(n.No AS UNSIGNED)), 0) + 1 INTO NextNo
  FROM (SELECT IF(t.TH_No LIKE CONCAT(IFNULL(t.TH_Prefix, ''), '%'),
                  SUBSTRING(t.TH_No, CHAR_LENGTH(IFNULL(t.TH_Prefix, '')) + 1), t.TH_No) AS No
        FROM TELRONO_TRIPHISTORY t
        WHERE t.TH_Type = Transaction_Description
          AND IFNULL(t.TH_BillType, '') <> 'FCI CLAIM-FORMA'
          AND t.Session = Session AND t.SubFirm = SubFirm AND t.Firm = Firm) n
  WHERE n.No REGEXP '^[0-9]+$';
END //

-- The number a new bill is shown with. No table holds a series prefix, so the prefix is empty.
CREATE PROCEDURE GETBILLSERIES(IN Transaction_Description VARCHAR(50), IN Session VARCHAR(20),
                               IN SubFirm VARCHAR(100), IN Firm VARCHAR(100),
                               OUT CurrPrefix VARCHAR(30), OUT CurrNo VARCHAR(30))
BEGIN
  DECLARE n BIGINT;
  CALL NEXTSERIESNO(Transaction_Description, Session, SubFirm, Firm, n);
  SET CurrPrefix = '';
  SET CurrNo = CAST(n AS CHAR);
END //

-- The number and prefix a bill being saved now takes (the series' current number).
CREATE PROCEDURE GETCURRBILLSERIES(IN Transaction_Description VARCHAR(50), IN Session VARCHAR(20),
                                   IN SubFirm VARCHAR(100), IN Firm VARCHAR(100),
                                   OUT CurrPrefix VARCHAR(30), OUT CurrNo VARCHAR(30))
BEGIN
  DECLARE n BIGINT;
  CALL NEXTSERIESNO(Transaction_Description, Session, SubFirm, Firm, n);
  SET CurrPrefix = '';
  SET CurrNo = CAST(n AS CHAR);
END //

-- The same for claims.
CREATE PROCEDURE GETCLAIMSERIES(IN Transaction_Description VARCHAR(50), IN Session VARCHAR(20),
                                IN SubFirm VARCHAR(100), IN Firm VARCHAR(100),
                                OUT CurrPrefix VARCHAR(30), OUT CurrNo VARCHAR(30))
BEGIN
  DECLARE n BIGINT;
  CALL NEXTSERIESNO(Transaction_Description, Session, SubFirm, Firm, n);
  SET CurrPrefix = '';
  SET CurrNo = CAST(n AS CHAR);
END //

CREATE PROCEDURE GETCURRCLAIMSERIES(IN Transaction_Description VARCHAR(50), IN Session VARCHAR(20),
                                    IN SubFirm VARCHAR(100), IN Firm VARCHAR(100),
                                    OUT CurrPrefix VARCHAR(30), OUT CurrNo VARCHAR(30))
BEGIN
  DECLARE n BIGINT;
  CALL NEXTSERIESNO(Transaction_Description, Session, SubFirm, Firm, n);
  SET CurrPrefix = '';
  SET CurrNo = CAST(n AS CHAR);
END //

-- Action '1': 'Exist' when a bill with this number is saved in the session, sub-firm and firm
-- (deleted ones too, as the series never gives their numbers again), else 'Does Not Exist'.
CREATE PROCEDURE SP_INVOICEEXIST(IN Action VARCHAR(10), IN TH_No VARCHAR(60), IN Session VARCHAR(20),
                                 IN SubFirm VARCHAR(100), IN Firm VARCHAR(100),
                                 OUT result VARCHAR(50))
BEGIN
  IF Action = '1' THEN
    IF EXISTS (SELECT 1 FROM TELRONO_TRIPHISTORY t
               WHERE t.TH_No = TH_No AND t.TH_Type = 'BILL'
                 AND IFNULL(t.TH_BillType, '') <> 'FCI CLAIM-FORMA'
                 AND t.Session = Session AND t.SubFirm = SubFirm AND t.Firm = Firm) THEN
      SET result = 'Exist';
    ELSE
      SET result = 'Does Not Exist';
    END IF;
  END IF;
END //

-- Action '1': 'Exist' when a ledger has this id, else 'Does Not Exist'.
CREATE PROCEDURE SP_LEDGER_EXIST(IN Action VARCHAR(10), IN LedgerId VARCHAR(50), OUT result VARCHAR(50))
BEGIN
  IF Action = '1' THEN
    IF EXISTS (SELECT 1 FROM TELRONO_PARTYMASTER p WHERE p.PartyId = LedgerId) THEN
      SET result = 'Exist';
    ELSE
      SET result = 'Does Not Exist';
    END IF;
  END IF;
END //

-- The look-up list a box shows while the user types (SearchTerm). Column 0 is what the box takes,
-- column 1 the second value the callers read:
--   LEDGER        ledgers whose id starts with or whose name contains the term: id, name
--   DRIVER        the same among the drivers' ledgers: id, name
--   VEHICLE       vehicles whose number contains the term: number, type
--   FROMLOCATION,
--   TOLOCATION    active locations containing the term, default locations first: location
--   MATERIAL      active materials containing the term: material, bag kg
-- Session and Firm come with the location and material calls; those masters are not kept per
-- session or firm, so they do not narrow the lists.
CREATE PROCEDURE SP_LEDGERKEYUP(IN Action VARCHAR(20), IN SearchTerm VARCHAR(200),
                                IN Session VARCHAR(20), IN Firm VARCHAR(100))
BEGIN
  DECLARE term VARCHAR(200) DEFAULT IFNULL(TRIM(SearchTerm), '');
  IF Action = 'LEDGER' THEN
    SELECT p.PartyId, p.PartyName, p.Address, p.City, p.GSTIN
    FROM TELRONO_PARTYMASTER p
    WHERE p.PartyId LIKE CONCAT(term, '%') OR p.PartyName LIKE CONCAT('%', term, '%')
    ORDER BY p.PartyName, p.PartyId;
  ELSEIF Action = 'DRIVER' THEN
    SELECT p.PartyId, p.PartyName
    FROM TELRONO_PARTYMASTER p
    WHERE p.CustomerType = 'DRIVER'
      AND (p.PartyId LIKE CONCAT(term, '%') OR p.PartyName LIKE CONCAT('%', term, '%'))
    ORDER BY p.PartyName, p.PartyId;
  ELSEIF Action = 'VEHICLE' THEN
    SELECT v.VehicleNo, v.VehicleType, v.OwnerName
    FROM VEHICLEMASTER v
    WHERE v.VehicleNo LIKE CONCAT('%', term, '%') AND IFNULL(v.Status, 'C') <> 'D'
    ORDER BY v.VehicleNo;
  ELSEIF Action IN ('FROMLOCATION', 'TOLOCATION') THEN
    SELECT l.Location
    FROM TELRONO_LOCATION l
    WHERE l.Location LIKE CONCAT('%', term, '%') AND l.Active = 1
    ORDER BY l.DefLoc DESC, l.Location;
  ELSEIF Action = 'MATERIAL' THEN
    SELECT m.Particular, m.PBKG
    FROM TELRONO_PARTICULAR m
    WHERE m.Particular LIKE CONCAT('%', term, '%') AND m.Active = 1
    ORDER BY m.Particular;
  END IF;
END //

-- Vehicle documents that have expired or expire within the next 15 days, one row each.
CREATE PROCEDURE SP_VEHICLEEXPIREINFO()
BEGIN
  SELECT d.VehicleNo, d.VehicleType, d.Document, d.ExpiryDate,
         DATEDIFF(d.ExpiryDate, CURDATE()) AS DaysLeft
  FROM (SELECT v.VehicleNo, v.VehicleType, 'INSURANCE' AS Document, v.InsuranceExpiry AS ExpiryDate
          FROM VEHICLEMASTER v WHERE IFNULL(v.Status, 'C') <> 'D'
        UNION ALL
        SELECT v.VehicleNo, v.VehicleType, 'FITNESS', v.FitnessExpiry
          FROM VEHICLEMASTER v WHERE IFNULL(v.Status, 'C') <> 'D'
        UNION ALL
        SELECT v.VehicleNo, v.VehicleType, 'PERMIT', v.PermitExpiry
          FROM VEHICLEMASTER v WHERE IFNULL(v.Status, 'C') <> 'D'
        UNION ALL
        SELECT v.VehicleNo, v.VehicleType, 'TAX', v.TaxExpiry
          FROM VEHICLEMASTER v WHERE IFNULL(v.Status, 'C') <> 'D'
        UNION ALL
        SELECT v.VehicleNo, v.VehicleType, 'POLLUTION', v.PollutionExpiry
          FROM VEHICLEMASTER v WHERE IFNULL(v.Status, 'C') <> 'D') d
  WHERE d.ExpiryDate IS NOT NULL AND d.ExpiryDate <= CURDATE() + INTERVAL 15 DAY
  ORDER BY d.ExpiryDate, d.VehicleNo;
END //

DELIMITER ;
