/*
 * A login form that also declares the controls, menus, shortcut buttons, database objects and form
 * references of a larger window, plus string settings with fixed starting values. The constructor
 * asks three data-access helpers to build their connections and copies each helper's connection
 * string into a SqlConnection of its own. It then walks the installed speech voices, keeping a
 * voice name, and builds the controls last. Every other field below keeps its declared starting
 * value until other code changes it.
 */
using DAL;
using DAL_DataAccess;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Speech.Synthesis;
using System.Threading;
using System.Windows.Forms;
using TRANSPORTMANAGEMENTSOFTWARE.CLASS;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class LOGIN : Form
    {
        /// <summary>
        /// Starts null, and nothing in this constructor assigns it; it is the usual designer
        /// container for non-visual components that are created with the form.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// The control fields from here on are only declared. Nothing assigns them before
        /// InitializeComponent runs at the end of the constructor, so any code placed earlier in
        /// the constructor would find them null.
        /// </summary>
        private Panel panel1;
        private Button btnCONFIGURE;
        /// <summary>
        /// A session drop-down, read together with the user id and password boxes below.
        /// </summary>
        private ComboBox cmbSession;
        private Label label7;
        private Button btnReset;
        private Button btnLogin;
        private TextBox txtPWD;
        private TextBox txtUID;
        private Label label2;
        private Label label1;
        private TextBox txtContactInfo;
        private PictureBox pbTECHIMG;
        private MenuStrip menuStrip1;
        /// <summary>
        /// The menu items are declared one per entry, from the administrator menu through the
        /// report entries. Each is a separate field, so adding a menu entry means adding a field
        /// here as well as building and wiring it.
        /// </summary>
        private ToolStripMenuItem aDMINISTRATORToolStripMenuItem;
        private ToolStripMenuItem cOMPANYMODIFICATIONToolStripMenuItem;
        private ToolStripMenuItem cREATEFIRMToolStripMenuItem;
        private ToolStripMenuItem cREATEUSERToolStripMenuItem;
        private ToolStripMenuItem uSERPERMISSIONToolStripMenuItem;
        private ToolStripMenuItem cHANGEPASSWORDToolStripMenuItem;
        private ToolStripMenuItem dATABASEBACKUPToolStripMenuItem;
        private ToolStripMenuItem dEFAULTFORMToolStripMenuItem;
        private ToolStripMenuItem dISPLAYFORMToolStripMenuItem;
        private ToolStripMenuItem bILLFORMATCONFIGURATIONToolStripMenuItem;
        private ToolStripMenuItem rEFERENCESETUPToolStripMenuItem;
        private ToolStripMenuItem aLLOWEDFIRMToolStripMenuItem;
        private ToolStripMenuItem lOGOUTToolStripMenuItem;
        private ToolStripMenuItem eXITToolStripMenuItem;
        private ToolStripMenuItem oRDERToolStripMenuItem;
        private ToolStripMenuItem cREATEPRODUCTToolStripMenuItem;
        private ToolStripMenuItem cREATEROUTEToolStripMenuItem;
        private ToolStripMenuItem gROUPMASTERoolStripMenuItem;
        private ToolStripMenuItem pERMITSUBPERMITMASTERToolStripMenuItem;
        private ToolStripMenuItem sETHEADERFOOTERToolStripMenuItem;
        private ToolStripMenuItem vEHICLEMASTERToolStripMenuItem;
        private ToolStripMenuItem pARTYMASTERToolStripMenuItem;
        private ToolStripMenuItem eMPLOYEEMASTERToolStripMenuItem;
        private ToolStripMenuItem tAXCODESETUPToolStripMenuItem;
        private ToolStripMenuItem tAXSTRUCTUREToolStripMenuItem;
        private ToolStripMenuItem tRANSACTIONToolStripMenuItem;
        private ToolStripMenuItem pCFIFFOCFICENTRYToolStripMenuItem;
        private ToolStripMenuItem rRENTRYToolStripMenuItem;
        private ToolStripMenuItem gENERATEBILLPCFToolStripMenuItem;
        private ToolStripMenuItem rEPORTSToolStripMenuItem;
        private ToolStripMenuItem vEHICLEDETAILToolStripMenuItem;
        private ToolStripMenuItem windowsToolStripMenuItem;
        private Panel panel3;
        /// <summary>
        /// Button_WOC is a custom button type used for the shortcut buttons. Its code is not given
        /// here, so its behaviour beyond that of a Control is not described.
        /// </summary>
        private Button_WOC btnPAYMENTENTRY;
        private Button_WOC btnRECEIPTENTRY;
        private Button_WOC btnCREATEPRODUCT;
        private Button_WOC btnEMPLOYEEMASTER;
        private Button_WOC btnGENERATEBILLPCF;
        private Button_WOC btnPCFIFFCOFCIENTRY;
        private Button_WOC btnRRENTRY;
        private Button_WOC btnPARTYMASTER;
        private Button_WOC btnVEHICLEMASTER;
        private Button_WOC btnCROUTE;
        private Button_WOC btnCP;
        private Panel panel4;
        private Label lblWarning;
        /// <summary>
        /// Written with its full name because both System.Threading and System.Windows.Forms are
        /// imported, and each defines a Timer. A bare Timer would be ambiguous and fail to compile.
        /// </summary>
        private System.Windows.Forms.Timer vehicleexpiretimer;
        /// <summary>
        /// CeLearningToggle is a custom control type; two instances are declared, named for the
        /// user id and the password.
        /// </summary>
        private CeLearningToggle ceLearningToggleUserId;
        private CeLearningToggle ceLearningTogglePassword;
        private Button_WOC btnSESSION;
        private Button_WOC btnTRANSFERBAL;
        private Button_WOC btnVEHICLEDETAIL;
        private Button_WOC btnADDFORM;
        private Button_WOC btnCAQUERY;
        private Button_WOC btnREFSETUP;
        private Button_WOC btnPRETRANTYPE;
        private Button_WOC btnLOGOUT;
        private Panel panel5;
        /// <summary>
        /// Unlike most controls these labels are public, so code outside this form can read or set
        /// them directly.
        /// </summary>
        public Label lbluid;
        public Label lbluserlevel;
        private Label label3;
        public Label label9;
        public Label label10;
        private Label label4;
        public Label label13;
        private Label label5;
        private Label label8;
        public Label label11;
        public Label label12;
        private Label label6;
        private Panel panel2;
        private ToolStripMenuItem oTHERMASTERToolStripMenuItem;
        private ToolStripMenuItem rECEIPTENTRYToolStripMenuItem;
        private ToolStripMenuItem pAYMENTENTRYToolStripMenuItem;
        private Button_WOC btnGENERATEBILLCASH;
        private ToolStripMenuItem mATERIALALLOTMENTToolStripMenuItem;
        private ToolStripMenuItem cREATEPARTICULARLOCATIONToolStripMenuItem;
        private ToolStripMenuItem bANKMASTERToolStripMenuItem;
        private ToolStripMenuItem dAYBOOKHEADMASTERToolStripMenuItem;
        private Panel pnlReminder;
        private PictureBox pbCLOSE;
        private Label lbllicenseexp;
        private Label lblMessage;
        private PictureBox pbACTBLINKER;
        private Button_WOC btnBANKMASTER;
        private Button_WOC btnGENERALENTRY;
        private ToolStripMenuItem sETTLEMENTMASTERToolStripMenuItem;
        private ToolStripMenuItem dAYBOOKMANAGEMENTToolStripMenuItem;
        private Button_WOC btnDAYBOOKMANAGEMENT;
        private ToolStripMenuItem pURCHASEENTRYToolStripMenuItem;
        private ToolStripMenuItem pCFIFFCOFCIDETAILToolStripMenuItem;
        private ToolStripMenuItem iSSUEPURCHASEREPORTToolStripMenuItem;
        private ToolStripMenuItem mATERIALOFFTAKEDISTRIBUTIONToolStripMenuItem;
        private ToolStripMenuItem dAYBOOKREPORTToolStripMenuItem;
        private ToolStripMenuItem rECEIPTVOUCHERREPORTToolStripMenuItem;
        private ToolStripMenuItem pAYMENTVOUCHERREPORTToolStripMenuItem;
        private Button_WOC btnRRGODOWNDIRECTENTRY;
        private ToolStripMenuItem rRGODOWNDIRECTENTRYToolStripMenuItem;
        private ToolStripMenuItem rRDETAILToolStripMenuItem;
        private ToolStripMenuItem iSSUEENTRYToolStripMenuItem;
        private ToolStripMenuItem vEHICLEWISEFUELAVGDETAILToolStripMenuItem;
        private ToolStripMenuItem rREXPENSESENTRYToolStripMenuItem;
        private Button_WOC btnRREXPENSESENTRY;
        private Button_WOC btnGENERATEBILLRACK;
        private ToolStripMenuItem gENERATEBILLRACKToolStripMenuItem;
        private ToolStripMenuItem gENERATEBILLIFFCOToolStripMenuItem;
        private ToolStripMenuItem gENERATEBILLCASHToolStripMenuItem;
        private ToolStripMenuItem gENERATEBILLFCIToolStripMenuItem;
        private ToolStripMenuItem gENERALENTRYToolStripMenuItem;
        private ToolStripMenuItem vEHICLEPAYMENTENTRYRACKToolStripMenuItem;
        private Button_WOC btnGENERATEBILLFCI;
        private Button_WOC btnGENERATEBILLIFFCO;
        private ToolStripMenuItem eMPLOYEEADVANCEENTRYToolStripMenuItem;
        private ToolStripMenuItem gENERATEEMPLOYEESALARYToolStripMenuItem;
        private ToolStripMenuItem cASHBOOKREPORTToolStripMenuItem;
        private ToolStripMenuItem cDOUTSTANDINGREPORTToolStripMenuItem;
        private ToolStripMenuItem pARTYOUTSTANDINGREPORTToolStripMenuItem;
        private ToolStripMenuItem bANKOUTSTANDINGREPORTToolStripMenuItem;
        private ToolStripMenuItem vIEWEXPORTEMPLOYEESALARYToolStripMenuItem;
        private ToolStripMenuItem vEHICLEMAINTENANCEToolStripMenuItem;
        private ToolStripMenuItem iNTERTRANSFERBANKToolStripMenuItem;
        private ToolStripMenuItem tRANSACTIONHISTORYSUMMARYToolStripMenuItem;
        private ToolStripMenuItem sUBMITCHALLANToolStripMenuItem;
        private ToolStripMenuItem sALEREPORTToolStripMenuItem;
        private ToolStripMenuItem sETTLEMENTREPORTToolStripMenuItem;
        private Button_WOC btnCDOUTSTANDING;
        private Button_WOC btnPARTYOUTSTANDING;
        private Button_WOC btnTRIPHISTORYSUMMARY;
        private Button_WOC btnISSUEPURCHASEREPORT;
        private Button_WOC btnSALEREPORT;
        private Button_WOC btnBANKOUTSTANDING;
        private Button_WOC btnRRDETAIL;
        private Button_WOC btnPCFIFFCOFCIDETAIL;
        private ToolStripMenuItem tRIPRELATEDREPORTSToolStripMenuItem;
        private ToolStripMenuItem tRIPUNLOADINGLABOURToolStripMenuItem;
        private ToolStripMenuItem tRIPLOADINGLABOURToolStripMenuItem;
        private ToolStripMenuItem tRIPEXPENSESBILLINGToolStripMenuItem;
        private ToolStripMenuItem tRIPMATERIALUNLOADINGLABOURToolStripMenuItem;
        private ToolStripMenuItem pROFITLOSSREPORTToolStripMenuItem;
        private ToolStripMenuItem dAYBOOKHEADREPORTToolStripMenuItem;
        private ToolStripMenuItem tRIPNCTBPENDINGToolStripMenuItem;
        private ToolStripMenuItem vEHICLEWISETRIPBILLINGEXPENSESREPORTToolStripMenuItem;
        private ToolStripMenuItem iMPORTEXPORTMATERIALLOCATIONROUTEToolStripMenuItem;
        private ToolStripMenuItem dAILYRPREGISTERToolStripMenuItem;
        private ToolStripMenuItem dAILYRPREGISTERREPORTToolStripMenuItem;
        private ToolStripMenuItem pRODUCTSTOCKINOUTREPORTToolStripMenuItem;
        private ToolStripMenuItem bILLHISTORYREPORTToolStripMenuItem;
        /// <summary>
        /// Assigned in the constructor from the dmysac helper's connection string. Declared without
        /// an initializer, so it stays null until the constructor body runs.
        /// </summary>
        private SqlConnection mscon;
        /// <summary>
        /// The commands, adapters, data sets, tables and stopwatch down to sw are not created here.
        /// They stay null until other code assigns them, so each use needs an assignment first.
        /// </summary>
        private SqlCommand cmd;
        private SqlCommand gcmd;
        private SqlDataAdapter da;
        private SqlDataAdapter daOUID;
        private SqlDataAdapter msda;
        private DataSet ds;
        private DataSet dsOLICENSE;
        private DataSet dsOUID;
        private DataSet dsDEFFORM;
        private DataTable dt;
        private DataTable dtMENU;
        private DataTable msdt;
        private Stopwatch sw;
        /// <summary>
        /// One field per child form type. None is created in this file, so each starts null; code
        /// that opens a form through these fields has to create it first or check it for null.
        /// </summary>
        private CREATEMATERIALLOCATION cREATEMATERIAL;
        private PARTICULARMASTER pARTICULARMASTER;
        private VEHICLEMASTER vEHICLEMASTER;
        private PARTYMASTER pARTYMASTER;
        private EMPLOYEEMASTER eMPLOYEEMASTER;
        private BANKMASTER bANKMASTER;
        private DAYBOOKHEADMASTER dAYBOOKHEADMASTER;
        private OTHERMASTER oTHERMASTER;
        private CREATEGROUP cREATEGROUP;
        private PERMITMASTER pERMITMASTER;
        private SETHEADERFOOTER sETHEADERFOOTER;
        private SETTLEMENTMODEMASTER sETTLEMENTMODEMASTER;
        private COMPANYMODIFICATION cOMPANYMODIFICATION;
        private CREATEFIRM cREATEFIRM;
        private DATABASEBACKUP dATABASEBACKUP;
        private USERPERMISSION uSERPERMISSION;
        private CHANGEPASSWORD cHANGEPASSWORD;
        private CREATEUSER cREATEUSER;
        private DEFAULTFORM dEFAULTFORM;
        private TRANSACTIONTYPE tRANSACTIONTYPE;
        private CREATEROUTE cREATEROUTE;
        private RECEIPTVOUCHERONE rECEIPTVOUCHERONE;
        private PAYMENTVOUCHERONE pAYMENTVOUCHERONE;
        private DAYBOOKMANAGEMENT dAYBOOKMANAGEMENT;
        private VEHICLEDETAIL vEHICLEDETAIL;
        private PCFIFFCOFCIENTRY pCFIFFCOFCIENTRY;
        private MATERIALALLOTMENT mATERIALALLOTMENT;
        private ISSUEINVOICEONE iSSUEINVOICEONE;
        private ISSUEINVOICETWO iSSUEINVOICETWO;
        private PURCHASEENTRYONE pURCHASEENTRYONE;
        private PURCHASEENTRYTWO pURCHASEENTRYTWO;
        private SHOWPCFIFFCOFCIDATA sHOWPCFIFFCOFCIDATA;
        private SHOWRRDATA sHOWRRDATA;
        private ISSUEPURCHASEREPORT iSSUEPURCHASEREPORT;
        private MATERIALOFFTAKEDISTRIBUTION mATERIALOFFTAKEDISTRIBUTION;
        private DAYBOOKREPORT dAYBOOKREPORT;
        private DAYBOOKHEADREPORT dAYBOOKHEADREPORT;
        private CASHBOOKREPORT cASHBOOKREPORT;
        private RECEIPTVOUCHERREPORT rECEIPTVOUCHERREPORT;
        private PAYMENTVOUCHERREPORT pAYMENTVOUCHERREPORT;
        private RRENTRY rRENTRY;
        private RRGODOWNDIRECTOTHERENTRY rRGODOWNDIRECTOTHERENTRY;
        private RREXPENSES rREXPENSES;
        private VEHICLEWISEFUELAVGDETAIL vEHICLEWISEFUELAVGDETAIL;
        private GENERATEBILLPCF gENERATEBILLPCF;
        private GENERATEBILLRACK gENERATEBILLRACK;
        private GENERATEBILLIFFCO gENERATEBILLIFFCO;
        private GENERATEBILLFCI gENERATEBILLFCI;
        private GENERATEBILLCASH gENERATEBILLCASH;
        private GENERALENTRY gENERALENTRY;
        private VEHICLEMAINTENANCETWO vEHICLEMAINTENANCETWO;
        private EMPLOYEEADVANCEENTRY eMPLOYEEADVANCEENTRY;
        private EMPLOYEESALARYENTRY eMPLOYEESALARYENTRY;
        private DEBTORCREDITOROUTSTANDINGFORM dEBTORCREDITOROUTSTANDINGFORM;
        private PARTYOUTSTANDINGFORM pARTYOUTSTANDINGFORM;
        private BANKOUTSTANDINGFORM bANKOUTSTANDINGFORM;
        private VIEWEMPLOYEESALARY vIEWEMPLOYEESALARY;
        private VEHICLEPAYMENTENTRYRACK vEHICLEPAYMENTENTRYRACK;
        private BANKINTERTRANSFER bANKINTERTRANSFER;
        private THSFORMTWO tHSFORMTWO;
        private SUBMITCHALLAN sUBMITCHALLAN;
        private SALEREPORT sALEREPORT;
        private BILLHISTORY bILLHISTORY;
        private SETTLEMENTREPORT sETTLEMENTREPORT;
        private TRIPUNLOADINGLABOURREPORT tRIPUNLOADINGLABOURREPORT;
        private TRIPLOADINGLABOURREPORT tRIPLOADINGLABOURREPORT;
        private TRIPEXPENSESREPORT tRIPEXPENSESREPORT;
        private TRIPMATERIALUNLOADINGLABOURREPORT tRIPMATERIALUNLOADINGLABOURREPORT;
        private VEHICLETRIPREPORT vEHICLETRIPREPORT;
        private PENDINGTRIPNCTBREPORT pENDINGTRIPNCTBREPORT;
        private PROFITANDLOSSREPORT pROFITANDLOSSREPORT;
        private IMPORTEXPORTMLR iMPORTEXPORTMLR;
        private DAILYRPREGISTER dAILYRPREGISTER;
        private DAILYRPREGISTERREPORT dAILYRPREGISTERREPORT;
        private PRODUCTSTOCKINOUTFORM pRODUCTSTOCKINOUTFORM;
        /// <summary>
        /// The field initializer runs before the constructor body, so this empty SqlConnection
        /// exists only briefly. The constructor replaces it with one built from dlac's connection
        /// string.
        /// </summary>
        private SqlConnection con = new SqlConnection();
        /// <summary>
        /// Same pattern as con: an empty initial object that the constructor replaces, here using
        /// dgac's connection string.
        /// </summary>
        private SqlConnection oconn = new SqlConnection();
        /// <summary>
        /// The three helpers are created by field initializers, which run before the constructor
        /// body. That is why the constructor can call CreateConnection on them straight away.
        /// </summary>
        private DataLAccess dlac = new DataLAccess();
        private DataGAccess dgac = new DataGAccess();
        private DataMYSAccess dmysac = new DataMYSAccess();
        /// <summary>
        /// Created at field initialization, so it already exists when the constructor lists the
        /// installed voices.
        /// </summary>
        private SpeechSynthesizer speaker = new SpeechSynthesizer();
        /// <summary>
        /// The settings from here to askclosemain are plain strings rather than bool or DateTime.
        /// Code that tests them has to compare text such as "Y", "N", "act" or "False", and the
        /// match is exact, so a value of "y" or "false" would not equal these defaults.
        /// </summary>
        private string passuid = "";
        /// <summary>
        /// Set only by the voice loop in the constructor. It stays null when no voices are
        /// installed, so code that uses it must allow for null.
        /// </summary>
        private string voicename;
        private string getstatus;
        private string gettype;
        private string textuid = "";
        private string getuname;
        private string pwd = "";
        private string getpwd = "";
        private string mname;
        private string organization;
        private string cdf;
        private string firm;
        private string comlocation;
        /// <summary>
        /// Starts at "Y", and generatemachineuid, playvoice and enbltyremenu start at "Y" too; the
        /// other flags of this kind start at "N".
        /// </summary>
        private string checkpid = "Y";
        private string typlogg;
        private string checkhdid = "Y";
        private string pid;
        private string hdid;
        private string generatemachineuid = "Y";
        private string enrolllic;
        private string playvoice = "Y";
        private string vedocalertshow = "N";
        private string vedocalertotshow = "N";
        private string applicationval = "act";
        private string mfctrlexec = "N";
        /// <summary>
        /// The date fields start as empty strings, not null, so an emptiness check has to treat ""
        /// as no value.
        /// </summary>
        private string exdate = "";
        private string lexpdate = "";
        /// <summary>
        /// These six fields and lactivefeatures all start as the text "False"; llicenseno starts
        /// empty.
        /// </summary>
        private string luactive = "False";
        private string lactive = "False";
        private string lactiveinfo = "False";
        private string lactiveftpinfo = "False";
        private string lactiveadminlicf = "False";
        private string lactiveexpmsg = "False";
        private string llicenseno = "";
        private string lactivefeatures = "False";
        private string defformname = "";
        private string enbltyremenu = "Y";
        /// <summary>
        /// Starts empty; nothing in the constructor fills it.
        /// </summary>
        private string machineuid = "";
        private string askclosemain = "N";

        /// <summary>
        /// Imports SetForegroundWindow from user32.dll. It takes a native window handle as nint,
        /// which is pointer-sized on both 32-bit and 64-bit processes, and returns the native
        /// success result as bool. It is public and static, so callers need a handle but no
        /// instance of this form.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetForegroundWindow(nint hwnd);

        /// <summary>
        /// The order of steps is fixed: connections first, then the voice scan, then the controls.
        /// An exception in any step stops construction, so no controls get built.
        /// </summary>
        public LOGIN()
        {
            // CreateConnection runs before SqlCon is read on the next line, since only then has
            // the helper set up the connection whose string is copied.
            dlac.CreateConnection();
            // Builds a new SqlConnection from the helper's connection string only. The form
            // therefore holds a separate object from dlac.SqlCon, and opening, closing or
            // disposing one does not affect the other.
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            // Same two steps for dgac, giving oconn its own connection built from the same string
            // as the helper's.
            dgac.CreateConnection();
            oconn = new SqlConnection(dgac.SqlCon.ConnectionString);
            // Same two steps again for dmysac; the resulting string goes into mscon.
            dmysac.CreateConnection();
            mscon = new SqlConnection(dmysac.SqlCon.ConnectionString);
            // Lists every installed voice, without checking whether each one is enabled.
            foreach (InstalledVoice item in speaker.GetInstalledVoices())
            {
                // Overwritten on each pass, so the last voice listed wins. With voices listed as
                // A, B, C the field ends as C; with none installed the loop body never runs and
                // voicename stays null.
                voicename = item.VoiceInfo.Name;
            }
            // Runs last, so the connections and voicename are already set when the controls are
            // built and their initial state is applied.
            InitializeComponent();
        }


    }

}
