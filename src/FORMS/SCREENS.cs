/*
 * Provides the window classes that share one base form, PLAINSCREEN, which names and titles each
 * window after its own runtime class and opens it centered on screen. All but one of the classes
 * below derive from it without adding members, and CHOOSEFIRM adds SLVLDATA. delPASSCP has the
 * same shape as DATA, three strings and no result, so a screen's DATA can be bound to a delPASSCP
 * instance to pass the user id, password and level along.
 */
using System.Windows.Forms;

namespace TRANSPORTMANAGEMENTSOFTWARE.FORMS { }

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    /// <summary>
    /// Any method that takes three strings and returns nothing fits this delegate, including
    /// PLAINSCREEN.DATA, whose order of uid, pwd, then a level or type string matches it.
    /// </summary>
    public delegate void delPASSCP(string uid, string pwd, string userlevel);

    // A screen that LOGIN opens and the first commit does not hold: a plain window with its title,
    // taking the user as LOGIN hands it (DATA) and no job of its own.
    public class PLAINSCREEN : Form
    {
        public PLAINSCREEN()
        {
            // GetType() gives the runtime class, not PLAINSCREEN, so each subclass is named and
            // titled after itself; a new VEHICLEMASTER window has Name and Text both set to
            // "VEHICLEMASTER".
            Name = GetType().Name;
            Text = GetType().Name;
            // The position is applied when the form is first shown, so each window opens in the
            // middle of the display.
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// The body is empty, so none of the three values is stored on the window.
        /// </summary>
        public void DATA(string uid, string pwd, string type) { }
    }

    /// <summary>
    /// Each class from here on inherits the constructor and DATA from PLAINSCREEN, so each one
    /// opens as a centered empty window titled with its own class name.
    /// </summary>
    public class COMPANYMODIFICATION : PLAINSCREEN { }
    public class CREATEFIRM : PLAINSCREEN { }
    public class CREATEUSER : PLAINSCREEN { }
    public class USERPERMISSION : PLAINSCREEN { }
    public class DATABASEBACKUP : PLAINSCREEN { }
    public class DEFAULTFORM : PLAINSCREEN { }
    public class TRANSACTIONTYPE : PLAINSCREEN { }
    public class CREATEMATERIALLOCATION : PLAINSCREEN { }
    public class PARTICULARMASTER : PLAINSCREEN { }
    public class VEHICLEMASTER : PLAINSCREEN { }
    public class CREATEGROUP : PLAINSCREEN { }
    public class PERMITMASTER : PLAINSCREEN { }
    public class SETHEADERFOOTER : PLAINSCREEN { }
    public class SETTLEMENTMODEMASTER : PLAINSCREEN { }
    public class TAXCODESETUP : PLAINSCREEN { }
    public class TAXSTRUCTURE : PLAINSCREEN { }
    public class DISPLAYFORMMASTER : PLAINSCREEN { }
    public class BILLFORMATCONFIG : PLAINSCREEN { }
    public class ALLOWEDFIRM : PLAINSCREEN { }
    public class PreTransactionType : PLAINSCREEN { }
    public class CREATEALTERQUERY : PLAINSCREEN { }
    public class ADDFORM : PLAINSCREEN { }
    public class SUBMITCHALLAN : PLAINSCREEN { }
    public class EMPLOYEEADVANCEENTRY : PLAINSCREEN { }
    public class EMPLOYEESALARYENTRY : PLAINSCREEN { }
    public class VEHICLEDETAIL : PLAINSCREEN { }
    public class MATERIALOFFTAKEDISTRIBUTION : PLAINSCREEN { }
    public class ISSUEPURCHASEREPORT : PLAINSCREEN { }
    public class DAYBOOKREPORT : PLAINSCREEN { }
    public class CASHBOOKREPORT : PLAINSCREEN { }
    public class DEBTORCREDITOROUTSTANDINGFORM : PLAINSCREEN { }
    public class PARTYOUTSTANDINGFORM : PLAINSCREEN { }
    public class BANKOUTSTANDINGFORM : PLAINSCREEN { }
    public class VIEWEMPLOYEESALARY : PLAINSCREEN { }
    public class THSFORMTWO : PLAINSCREEN { }
    public class TRIPMATERIALUNLOADINGLABOURREPORT : PLAINSCREEN { }
    public class VEHICLETRIPREPORT : PLAINSCREEN { }
    public class PROFITANDLOSSREPORT : PLAINSCREEN { }
    public class DAILYRPREGISTERREPORT : PLAINSCREEN { }
    public class PRODUCTSTOCKINOUTFORM : PLAINSCREEN { }
    public class REGISTRATION : PLAINSCREEN { }
    public class CONFIGUREDATABASE : PLAINSCREEN { }
    public class VEHICLEEXPIREDDOCUMENTFORM : PLAINSCREEN { }
    public class ISSUEINVOICETWO : PLAINSCREEN { }
    public class CHANGEPASSWORD : PLAINSCREEN { }
    public class PARTYMASTER : PLAINSCREEN { }
    public class EMPLOYEEMASTER : PLAINSCREEN { }
    public class BANKMASTER : PLAINSCREEN { }
    public class DAYBOOKHEADMASTER : PLAINSCREEN { }
    public class OTHERMASTER : PLAINSCREEN { }
    public class CREATEDELETESESSION : PLAINSCREEN { }
    public class TRANSFEROPNBALANCE : PLAINSCREEN { }
    public class MATERIALALLOTMENT : PLAINSCREEN { }
    public class RRENTRY : PLAINSCREEN { }
    public class RRGODOWNDIRECTOTHERENTRY : PLAINSCREEN { }
    public class RREXPENSES : PLAINSCREEN { }
    public class GENERATEBILLPCF : PLAINSCREEN { }
    public class GENERALENTRY : PLAINSCREEN { }
    public class VEHICLEMAINTENANCETWO : PLAINSCREEN { }
    public class VEHICLEPAYMENTENTRYRACK : PLAINSCREEN { }
    public class DAYBOOKMANAGEMENT : PLAINSCREEN { }
    public class ISSUEINVOICEONE : PLAINSCREEN { }
    public class BANKINTERTRANSFER : PLAINSCREEN { }
    public class DAILYRPREGISTER : PLAINSCREEN { }
    public class VEHICLEWISEFUELAVGDETAIL : PLAINSCREEN { }

    public class CHOOSEFIRM : PLAINSCREEN
    {
        /// <summary>
        /// SLVLDATA takes the user level first and the uid second, the reverse of DATA's order, so
        /// a caller must pass them in this order; its body is also empty.
        /// </summary>
        public void SLVLDATA(string userlevel, string uid) { }
    }
}
