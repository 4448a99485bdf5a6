/*
 * Builds and shows a trip expense and billing report from filters chosen on another form. The
 * caller passes its filter controls and dates to DATA, which copies their trimmed text into
 * fields. The Load handler then builds one large SQL query from those fields, fills a DataTable
 * and binds it to a Crystal report in the viewer. Each result row is one group per trip number,
 * vehicle, date, locations, type, session and firm, carrying its own expense sums. Each row also
 * has correlated fuel and RR-expense figures, plus bill totals split into three trip-type buckets.
 * The report document is kept in a field from Load until FormClosing releases it.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace TRANSPORTMANAGEMENTSOFTWARE.REPORT
{
    public partial class TRIPEXPENSESFORM : Form
    {
        /// <summary>
        /// Used only in the constructor, to obtain the connection string for the form's own
        /// connection.
        /// </summary>
        DataLAccess dlac = new DataLAccess();
        /// <summary>
        /// Created in the constructor and handed to the adapter in Load. The finally block in Load
        /// closes it whatever the outcome.
        /// </summary>
        private SqlConnection con;
        private SqlDataAdapter da;
        private DataTable dt;
        private DataSet ds;
        /// <summary>
        /// Set only when the query returns rows. It stays null otherwise, which is what FormClosing
        /// checks before releasing anything.
        /// </summary>
        private ReportDocument rd;
        /// <summary>
        /// Holds the checkbox state copied by DATA. Load does not read it.
        /// </summary>
        private bool centerwise;
        /// <summary>
        /// Filled by DATA and read by Load. An empty string means "no filter" for every value the
        /// query uses.
        /// </summary>
        private string centerlocation, fromlocation, tolocation, entrytype, triptype, type, billtype, frmdate, todate, status, session, subfirm, firm, sno, header;
        /// <summary>
        /// Start at "N", but DATA overwrites both with the combo text.
        /// </summary>
        private string challanstatus = "N", tripstatus = "N";
        /// <summary>
        /// Filter summary text sent to the report's RPHeader parameter. Load rebuilds it from empty
        /// on every load, so a second load does not duplicate lines.
        /// </summary>
        private string rpheader = "";

        public TRIPEXPENSESFORM()
        {
            // The helper's connection is only used here to copy its connection string into a
            // separate SqlConnection that this form owns.
            dlac.CreateConnection();
            con = new SqlConnection(dlac.SqlCon.ConnectionString);
            InitializeComponent();
        }
        /// <summary>
        /// Must be called before the form is shown, because Load reads only the fields set here.
        /// Text is read at call time, so later edits to the caller's controls do not change the
        /// report.
        /// </summary>
        public void DATA(TextBox txtCENTER, TextBox txtFROMLOCATION, TextBox txtTOLOCATION, ComboBox cmbENTRYTYPE, ComboBox cmbTRIPTYPE, ComboBox cmbTYPE, ComboBox cmbBILLTYPE, ComboBox cmbCHALLANSTATUS, ComboBox cmbTRIPSTATUS, string fdt, string tdt, CheckBox chkCENTER, string ssn, string sbfm, string fm)
        {
            // Trimming makes a box holding only spaces count as empty. The later IsNullOrEmpty
            // checks then leave that filter out of both the header and the query.
            centerlocation = txtCENTER.Text.Trim();
            fromlocation = txtFROMLOCATION.Text.Trim();
            tolocation = txtTOLOCATION.Text.Trim();
            entrytype = cmbENTRYTYPE.Text.Trim();
            triptype = cmbTRIPTYPE.Text.Trim();
            type = cmbTYPE.Text.Trim();
            billtype = cmbBILLTYPE.Text.Trim();
            challanstatus = cmbCHALLANSTATUS.Text.Trim();
            tripstatus = cmbTRIPSTATUS.Text.Trim();
            // The dates stay strings here. Load puts them into the header text as given and parses
            // them only when it adds the SQL parameters.
            frmdate = fdt;
            todate = tdt;
            centerwise = chkCENTER.Checked;
            session = ssn;
            subfirm = sbfm;
            firm = fm;
        }

        /// <summary>
        /// Builds the header strings, assembles the query clause by clause from the filter fields,
        /// runs it and binds the result to the report. Any failure is reported in a message box,
        /// and the viewer is left empty.
        /// </summary>
        private void TRIPEXPENSESFORM_Load(object sender, EventArgs e)
        {
            try
            {

                // Fixed footer text passed to the report's SNO parameter.
                sno = "DEVLEOPED BY TELRONO - 0000000000";
                // The two date strings appear exactly as DATA received them, not reformatted.
                header = "TRIP EXPENSES FROM " + frmdate + " TO " + todate;
                rpheader = "";
                // Each filter the query applies enters the header only when set. Line breaks
                // follow the centre, the route and the third filter group.
                rpheader += string.IsNullOrEmpty(centerlocation) ? "" : "CENTER : " + centerlocation + "\n";
                // With centre A, from X and no to location, the header becomes "CENTER : A\nFROM :
                // X \n". That is the centre line, then the route line with its trailing space,
                // then the break added below.
                rpheader += string.IsNullOrEmpty(fromlocation) ? "" : "FROM : " + fromlocation + " ";
                rpheader += string.IsNullOrEmpty(tolocation) ? "" : "TO : " + tolocation + " ";
                // Adds one break if either end of the route is set, so a route with only a "to"
                // location still ends its line.
                rpheader += string.IsNullOrEmpty(fromlocation) && string.IsNullOrEmpty(tolocation) ? "" : "\n";
                rpheader += string.IsNullOrEmpty(entrytype) ? "" : "ENTRY TYPE : " + entrytype + " ";
                rpheader += string.IsNullOrEmpty(triptype) ? "" : "TRIP TYPE : " + triptype + " ";
                // Only the type entry ends with a break. If entry type or trip type is set without
                // type, the header ends on that line with no break.
                rpheader += string.IsNullOrEmpty(type) ? "" : "TYPE : " + type + " \n";

                string SELECTQUERY = "";
                // The bill figures are those of the sub-firm the report prints.
                string bsubfirm = string.IsNullOrEmpty(subfirm) ? "" : " AND B.SubFirm = @SubFirm";
                // Every column before TH_TotalExpenses ends in a comma. Adding or removing a
                // column means keeping that comma chain intact up to the last one.
                SELECTQUERY += " SELECT";
                SELECTQUERY += " T.TH_VehicleNo,";
                SELECTQUERY += " T.TH_Date,";
                SELECTQUERY += " T.TH_CLocation,";
                SELECTQUERY += " T.TH_FLocation,";
                SELECTQUERY += " T.TH_TLocation,";
                // These sums run over the rows of one group. ISNULL turns a group whose values are
                // all null into 0, so the report never receives nulls for them.
                SELECTQUERY += " ISNULL(SUM(T.TH_Fooding), 0) AS TH_Fooding,";
                SELECTQUERY += " ISNULL(SUM(T.TH_Dala), 0) AS TH_Dala,";
                SELECTQUERY += " ISNULL(SUM(T.TH_LoadingAmount), 0) AS TH_LoadingAmount,";
                // Unloading counts in the ordinary expense column only for rows of type 'TRIP'.
                // Unloading on 'RR Trip' rows goes to the three rack unloading columns below
                // instead.
                SELECTQUERY += " ISNULL(SUM(CASE WHEN T.TH_Type = 'TRIP' THEN T.TH_UnLoadingAmount ELSE 0 END), 0) AS TH_UnLoadingAmount,";
                SELECTQUERY += " ISNULL(SUM(T.TH_Chabeni), 0) AS TH_Chabeni,";
                SELECTQUERY += " ISNULL(SUM(T.TH_DriverTripAmt), 0) AS TH_DriverTripAmt,";
                SELECTQUERY += " ISNULL(SUM(T.TH_OtherCharge), 0) AS TH_OtherCharge,";

                // The rack unloading amount of an 'RR Trip' row is split into three buckets: the
                // two literally named trip types and every other trip type. Each row lands in at
                // most one of them.
                SELECTQUERY += " ISNULL(SUM(CASE WHEN T.TH_TripType = 'PCF' AND T.TH_Type = 'RR Trip' THEN T.TH_UnLoadingAmount ELSE 0 END), 0) AS RackULExpense_PCF,";
                SELECTQUERY += " ISNULL(SUM(CASE WHEN T.TH_TripType = 'IFFCO' AND T.TH_Type = 'RR Trip' THEN T.TH_UnLoadingAmount ELSE 0 END), 0) AS RackULExpense_IFFCO,";
                SELECTQUERY += " ISNULL(SUM(CASE WHEN T.TH_TripType NOT IN ('PCF', 'IFFCO') AND T.TH_Type = 'RR Trip' THEN T.TH_UnLoadingAmount ELSE 0 END), 0) AS RackULExpense_OTHER,";

                // Same three-way split for the amount in TH_KattAmt, counted only when the vehicle
                // type is 'PVT'.
                SELECTQUERY += " ISNULL(SUM(CASE WHEN T.TH_TripType = 'PCF' AND T.TH_VehicleType = 'PVT' THEN T.TH_KattAmt ELSE 0 END), 0) AS RackFRExpense_PCF,";
                SELECTQUERY += " ISNULL(SUM(CASE WHEN T.TH_TripType = 'IFFCO' AND T.TH_VehicleType = 'PVT' THEN T.TH_KattAmt ELSE 0 END), 0) AS RackFRExpense_IFFCO,";
                SELECTQUERY += " ISNULL(SUM(CASE WHEN T.TH_TripType NOT IN ('PCF', 'IFFCO') AND T.TH_VehicleType = 'PVT' THEN T.TH_KattAmt ELSE 0 END), 0) AS RackFRExpense_OTHER,";

                SELECTQUERY += " ISNULL((";
                // The window runs over the grouped rows. Only the first group per vehicle and
                // calendar day, by trip number, gets the day's fuel total; the rest get 0. A
                // vehicle with three trips on one day therefore shows its fuel once, not three
                // times.
                SELECTQUERY += "   CASE WHEN ROW_NUMBER() OVER (PARTITION BY T.TH_VehicleNo, CAST(T.TH_Date AS DATE) ORDER BY T.TH_No) = 1";
                SELECTQUERY += "   THEN (";
                SELECTQUERY += "     SELECT SUM(P.TH_Amount)";
                SELECTQUERY += "     FROM TELRONO_TRIPHISTORY P";
                SELECTQUERY += "     WHERE P.TH_Type = 'PURCHASE' AND P.TH_TripType = 'FUEL'";
                SELECTQUERY += "     AND P.TH_VehicleNo = T.TH_VehicleNo";
                // Purchases match on calendar day, comparing the purchase's entry date with the
                // trip's date, both cast to DATE so the time of day is ignored.
                SELECTQUERY += "     AND CAST(P.TH_ENTRYDATE AS DATE) = CAST(T.TH_Date AS DATE) ";
                // The condition on T.TH_Type refers to the outer row. Fuel is therefore only
                // attached when the outer group's type is 'Trip'; for other types the subquery
                // sums nothing and ISNULL gives 0.
                SELECTQUERY += "     AND P.TH_THStatus <> @TH_THStatus AND T.TH_Type='Trip' ";
                SELECTQUERY += "     AND P.Session = T.Session AND P.Firm = T.Firm";
                // Purchases with no active 'ASPURCHASE' row under the same number go here. The
                // next column takes those with one, so each fuel purchase counts in exactly one of
                // the two columns.
                SELECTQUERY += "     AND NOT EXISTS(";
                SELECTQUERY += "       SELECT 1 FROM TELRONO_TRIPHISTORY A";
                SELECTQUERY += "       WHERE A.TH_Type = 'ASPURCHASE' AND A.TH_No = P.TH_No";
                SELECTQUERY += "       AND A.TH_THStatus <> @TH_THStatus";
                SELECTQUERY += "       AND A.Session = P.Session AND A.Firm = P.Firm";
                SELECTQUERY += "     )";
                SELECTQUERY += "   ) ELSE 0 END";
                SELECTQUERY += " ), 0) AS TH_FuelCash,";

                SELECTQUERY += " ISNULL((";
                SELECTQUERY += "   CASE WHEN ROW_NUMBER() OVER (PARTITION BY T.TH_VehicleNo, CAST(T.TH_Date AS DATE) ORDER BY T.TH_No) = 1";
                SELECTQUERY += "   THEN (";
                SELECTQUERY += "     SELECT SUM(P.TH_Amount)";
                SELECTQUERY += "     FROM TELRONO_TRIPHISTORY P";
                SELECTQUERY += "     WHERE P.TH_Type = 'PURCHASE' AND P.TH_TripType = 'FUEL'";
                SELECTQUERY += "     AND P.TH_VehicleNo = T.TH_VehicleNo";
                SELECTQUERY += "     AND CAST(P.TH_ENTRYDATE AS DATE) = CAST(T.TH_Date AS DATE) ";
                SELECTQUERY += "     AND P.TH_THStatus <> @TH_THStatus AND T.TH_Type='Trip' ";
                SELECTQUERY += "     AND P.Session = T.Session AND P.Firm = T.Firm";
                // The mirror of the cash column: the same conditions, but requiring the matching
                // 'ASPURCHASE' row.
                SELECTQUERY += "     AND EXISTS(";
                SELECTQUERY += "       SELECT 1 FROM TELRONO_TRIPHISTORY A";
                SELECTQUERY += "       WHERE A.TH_Type = 'ASPURCHASE' AND A.TH_No = P.TH_No";
                SELECTQUERY += "       AND A.TH_THStatus <> @TH_THStatus";
                SELECTQUERY += "       AND A.Session = P.Session AND A.Firm = P.Firm";
                SELECTQUERY += "     )";
                SELECTQUERY += "   ) ELSE 0 END";
                SELECTQUERY += " ), 0) AS TH_FuelPump,";

                SELECTQUERY += " ISNULL((";
                // The inner query sums per group of RR number, type, amount and expense type, and
                // the outer query sums those group totals. The result is the total of all matching
                // expense rows for this group's trip number.
                SELECTQUERY += "     SELECT SUM(Grouped.TotalAmount) FROM (";
                SELECTQUERY += "         SELECT SUM(CAST(R.TOTALAMOUNT as decimal(18,2))) AS TotalAmount";
                SELECTQUERY += "         FROM TELRONO_RREXPENSES R";
                SELECTQUERY += "         WHERE R.RRNO = T.TH_No AND R.Status<>@TH_THStatus";
                SELECTQUERY += "         AND R.Session = T.Session AND R.Firm = T.Firm";

                // Bucket rule repeated in every RR and bill subquery. With no trip-type filter the
                // bucket takes its fixed literal type. If the filter equals that type, the bucket
                // uses the parameter. Any other filter makes the bucket match only an empty type.
                // For example, trip type "X" leaves this bucket matching '' while the third bucket
                // matches "X".
                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND R.Type = 'PCF'";
                }
                else if (triptype.Equals("PCF"))
                {
                    SELECTQUERY += " AND R.Type=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND R.Type=''";
                }

                SELECTQUERY += "         GROUP BY R.RRNO, R.Type, R.TotalAmount, R.ExpensesType";
                SELECTQUERY += "     ) AS Grouped";
                SELECTQUERY += "), 0) AS RRExpense_PCF,";

                SELECTQUERY += " ISNULL((";
                // Because the inner rows already match RRNO to the trip number, this yields that
                // trip number whenever an active expense of the bucket's type exists. With none,
                // ISNULL falls back to the empty string.
                SELECTQUERY += " SELECT MAX(G.RRNo) FROM (";
                SELECTQUERY += "     SELECT MAX(R.RRNo) AS RRNo";
                SELECTQUERY += "     FROM TELRONO_RREXPENSES R";
                SELECTQUERY += "     WHERE R.RRNO = T.TH_No";
                SELECTQUERY += "     AND R.Status <> @TH_THStatus";
                SELECTQUERY += "     AND R.Session = T.Session";
                SELECTQUERY += "     AND R.Firm = T.Firm";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND R.Type = 'PCF'";
                }
                else if (triptype.Equals("PCF"))
                {
                    SELECTQUERY += " AND R.Type = @TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND R.Type=''";
                }

                SELECTQUERY += "     GROUP BY R.RRNO, R.Type, R.ExpensesType";
                SELECTQUERY += " ) AS G";
                SELECTQUERY += "), '') AS RRNo_PCF,";

                SELECTQUERY += " ISNULL((";
                SELECTQUERY += "     SELECT SUM(Grouped.TotalAmount) FROM (";
                SELECTQUERY += "         SELECT SUM(CAST(R.TOTALAMOUNT as decimal(18,2))) AS TotalAmount";
                SELECTQUERY += "         FROM TELRONO_RREXPENSES R";
                SELECTQUERY += "         WHERE R.RRNO = T.TH_No AND R.Status<>@TH_THStatus";
                SELECTQUERY += "         AND R.Session = T.Session AND R.Firm = T.Firm";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND R.Type = 'IFFCO'";
                }
                else if (triptype.Equals("IFFCO"))
                {
                    SELECTQUERY += " AND R.Type=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND R.Type=''";
                }

                SELECTQUERY += "         GROUP BY R.RRNO, R.Type, R.TotalAmount, R.ExpensesType";
                SELECTQUERY += "     ) AS Grouped";
                SELECTQUERY += "), 0) AS RRExpense_IFFCO,";

                SELECTQUERY += " ISNULL((";
                SELECTQUERY += " SELECT MAX(G.RRNo) FROM (";
                SELECTQUERY += "     SELECT MAX(R.RRNo) AS RRNo";
                SELECTQUERY += "     FROM TELRONO_RREXPENSES R";
                SELECTQUERY += "     WHERE R.RRNO = T.TH_No";
                SELECTQUERY += "     AND R.Status <> @TH_THStatus";
                SELECTQUERY += "     AND R.Session = T.Session";
                SELECTQUERY += "     AND R.Firm = T.Firm";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND R.Type = 'IFFCO'";
                }
                else if (triptype.Equals("IFFCO"))
                {
                    SELECTQUERY += " AND R.Type = @TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND R.Type=''";
                }

                SELECTQUERY += "     GROUP BY R.RRNO, R.Type, R.ExpensesType";
                SELECTQUERY += " ) AS G";
                SELECTQUERY += "), '') AS RRNo_IFFCO,";

                SELECTQUERY += " ISNULL((";
                SELECTQUERY += "     SELECT SUM(Grouped.TotalAmount) FROM (";
                SELECTQUERY += "         SELECT SUM(CAST(R.TOTALAMOUNT as decimal(18,2))) AS TotalAmount";
                SELECTQUERY += "         FROM TELRONO_RREXPENSES R";
                SELECTQUERY += "         WHERE R.RRNO = T.TH_No AND R.Status<>@TH_THStatus";
                SELECTQUERY += "         AND R.Session = T.Session AND R.Firm = T.Firm";

                if (string.IsNullOrEmpty(triptype))
                {
                    // The third bucket covers every type other than the two named ones, mirroring
                    // the NOT IN split used for the rack columns.
                    SELECTQUERY += " AND R.Type NOT IN ('PCF', 'IFFCO')";
                }
                else if (!triptype.Equals("PCF") && !triptype.Equals("IFFCO"))
                {
                    SELECTQUERY += " AND R.Type=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND R.Type=''";
                }

                SELECTQUERY += "         GROUP BY R.RRNO, R.Type, R.TotalAmount, R.ExpensesType";
                SELECTQUERY += "     ) AS Grouped";
                SELECTQUERY += "), 0) AS RRExpense_Other,";

                SELECTQUERY += " ISNULL((";
                SELECTQUERY += " SELECT MAX(G.RRNo) FROM (";
                SELECTQUERY += "     SELECT MAX(R.RRNo) AS RRNo";
                SELECTQUERY += "     FROM TELRONO_RREXPENSES R";
                SELECTQUERY += "     WHERE R.RRNO = T.TH_No";
                SELECTQUERY += "     AND R.Status <> @TH_THStatus";
                SELECTQUERY += "     AND R.Session = T.Session";
                SELECTQUERY += "     AND R.Firm = T.Firm";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND R.Type NOT IN ('PCF', 'IFFCO')";
                }
                else if (!triptype.Equals("PCF") && !triptype.Equals("IFFCO"))
                {
                    SELECTQUERY += " AND R.Type=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND R.Type=''";
                }

                SELECTQUERY += "     GROUP BY R.RRNO, R.Type, R.ExpensesType";
                SELECTQUERY += " ) AS G";
                SELECTQUERY += "), '') AS RRNo_Other,";

                // This subquery never references the outer row T, so every output row carries the
                // same bill figure for the whole period and filters. Taking MAX per bill number
                // before summing counts each bill once. Bills 5 with rows 100 and 100 and bill 6
                // with 50 give 100 + 50 = 150.
                SELECTQUERY += " ISNULL((SELECT SUM(B.MaxAmt) FROM (";
                SELECTQUERY += " SELECT MAX(ISNULL(B.TH_Amount, 0)) AS MaxAmt";
                SELECTQUERY += " FROM TELRONO_TRIPHISTORY B";
                // @TH_BillType is always set to "BILL" below, so only rows of that type are
                // counted as bills.
                SELECTQUERY += " WHERE B.TH_Type=@TH_BillType";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND B.TH_TripType = 'PCF'";
                }
                else if (triptype.Equals("PCF"))
                {
                    SELECTQUERY += " AND B.TH_TripType=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND B.TH_TripType=''";
                }

                // The bill subqueries follow the same entry-type filter as the main rows, so bills
                // outside the chosen entry type are left out.
                if (!string.IsNullOrEmpty(entrytype))
                {
                    SELECTQUERY += " AND B.TH_EntryType=@TH_EntryType";
                }

                if (!string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND B.TH_GenType=@TH_GenType";
                }

                // With no type filter, bills are limited to the two general types 'Trip' and 'RR
                // Trip', matching the main query's default at its own type clause.
                if (string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND (B.TH_GenType=@TH_GenType1 OR B.TH_GenType=@TH_GenType2)";
                }

                // BETWEEN includes both the from and to values.
                SELECTQUERY += " AND B.TH_Date BETWEEN @FROMDATE AND @TODATE";
                SELECTQUERY += " AND B.TH_THStatus<>@TH_THStatus";
                // The sub-firm clause is empty when no sub-firm is set. When set, it starts with
                // its own space, so the SQL stays well formed either way.
                SELECTQUERY += " AND B.Session = @Session AND B.Firm = @Firm" + bsubfirm;

                SELECTQUERY += " GROUP BY B.TH_No";
                SELECTQUERY += " ) B), 0) AS BillAmount_PCF,";

                SELECTQUERY += " ISNULL((";
                // Returns the highest bill number in this bucket for the period, or the empty
                // string when there is none. Like the amount, it is the same on every row.
                SELECTQUERY += " SELECT MAX(B.BillNo) FROM (";
                SELECTQUERY += "     SELECT MAX(B.TH_No) AS BillNo";
                SELECTQUERY += "     FROM TELRONO_TRIPHISTORY B";
                SELECTQUERY += " WHERE B.TH_Type=@TH_BillType";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND B.TH_TripType = 'PCF'";
                }
                else if (triptype.Equals("PCF"))
                {
                    SELECTQUERY += " AND B.TH_TripType=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND B.TH_TripType=''";
                }

                if (!string.IsNullOrEmpty(entrytype))
                {
                    SELECTQUERY += " AND B.TH_EntryType=@TH_EntryType";
                }

                if (!string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND B.TH_GenType=@TH_GenType";
                }

                if (string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND (B.TH_GenType=@TH_GenType1 OR B.TH_GenType=@TH_GenType2)";
                }

                SELECTQUERY += " AND B.TH_Date BETWEEN @FROMDATE AND @TODATE";
                SELECTQUERY += " AND B.TH_THStatus<>@TH_THStatus";
                SELECTQUERY += " AND B.Session = @Session AND B.Firm = @Firm" + bsubfirm;

                SELECTQUERY += " GROUP BY B.TH_No";
                SELECTQUERY += " ) B), '') AS BillNo_PCF,";

                SELECTQUERY += " ISNULL((SELECT SUM(B.MaxAmt) FROM (";
                SELECTQUERY += " SELECT MAX(ISNULL(B.TH_Amount, 0)) AS MaxAmt";
                SELECTQUERY += " FROM TELRONO_TRIPHISTORY B";
                SELECTQUERY += " WHERE B.TH_Type=@TH_BillType";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND B.TH_TripType = 'IFFCO'";
                }
                else if (triptype.Equals("IFFCO"))
                {
                    SELECTQUERY += " AND B.TH_TripType=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND B.TH_TripType=''";
                }

                if (!string.IsNullOrEmpty(entrytype))
                {
                    SELECTQUERY += " AND B.TH_EntryType=@TH_EntryType";
                }

                if (!string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND B.TH_GenType=@TH_GenType";
                }

                if (string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND (B.TH_GenType=@TH_GenType1 OR B.TH_GenType=@TH_GenType2)";
                }

                SELECTQUERY += " AND B.TH_Date BETWEEN @FROMDATE AND @TODATE";
                SELECTQUERY += " AND B.TH_THStatus<>@TH_THStatus";
                SELECTQUERY += " AND B.Session = @Session AND B.Firm = @Firm" + bsubfirm;

                SELECTQUERY += " GROUP BY B.TH_No";
                SELECTQUERY += " ) B), 0) AS BillAmount_IFFCO,";

                SELECTQUERY += " ISNULL((";
                SELECTQUERY += " SELECT MAX(B.BillNo) FROM (";
                SELECTQUERY += "     SELECT MAX(B.TH_No) AS BillNo";
                SELECTQUERY += "     FROM TELRONO_TRIPHISTORY B";
                SELECTQUERY += " WHERE B.TH_Type=@TH_BillType";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND B.TH_TripType = 'IFFCO'";
                }
                else if (triptype.Equals("IFFCO"))
                {
                    SELECTQUERY += " AND B.TH_TripType=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND B.TH_TripType=''";
                }

                if (!string.IsNullOrEmpty(entrytype))
                {
                    SELECTQUERY += " AND B.TH_EntryType=@TH_EntryType";
                }

                if (!string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND B.TH_GenType=@TH_GenType";
                }

                if (string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND (B.TH_GenType=@TH_GenType1 OR B.TH_GenType=@TH_GenType2)";
                }

                SELECTQUERY += " AND B.TH_Date BETWEEN @FROMDATE AND @TODATE";
                SELECTQUERY += " AND B.TH_THStatus<>@TH_THStatus";
                SELECTQUERY += " AND B.Session = @Session AND B.Firm = @Firm" + bsubfirm;

                SELECTQUERY += " GROUP BY B.TH_No";
                SELECTQUERY += " ) B), '') AS BillNo_IFFCO,";

                SELECTQUERY += " ISNULL((SELECT SUM(B.MaxAmt) FROM (";
                SELECTQUERY += " SELECT MAX(ISNULL(B.TH_Amount, 0)) AS MaxAmt";
                SELECTQUERY += " FROM TELRONO_TRIPHISTORY B";
                SELECTQUERY += " WHERE B.TH_Type=@TH_BillType";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND B.TH_TripType NOT IN ('PCF', 'IFFCO')";
                }
                else if (!triptype.Equals("PCF") && !triptype.Equals("IFFCO"))
                {
                    SELECTQUERY += " AND B.TH_TripType=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND B.TH_TripType=''";
                }

                if (!string.IsNullOrEmpty(entrytype))
                {
                    SELECTQUERY += " AND B.TH_EntryType=@TH_EntryType";
                }

                if (!string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND B.TH_GenType=@TH_GenType";
                }

                if (string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND (B.TH_GenType=@TH_GenType1 OR B.TH_GenType=@TH_GenType2)";
                }

                SELECTQUERY += " AND B.TH_Date BETWEEN @FROMDATE AND @TODATE";
                SELECTQUERY += " AND B.TH_THStatus<>@TH_THStatus";
                SELECTQUERY += " AND B.Session = @Session AND B.Firm = @Firm" + bsubfirm;

                SELECTQUERY += " GROUP BY B.TH_No";
                SELECTQUERY += " ) B), 0) AS BillAmount_OTHER,";

                SELECTQUERY += " ISNULL((";
                SELECTQUERY += " SELECT MAX(B.BillNo) FROM (";
                SELECTQUERY += " SELECT MAX(B.TH_No) AS BillNo";
                SELECTQUERY += " FROM TELRONO_TRIPHISTORY B";
                SELECTQUERY += " WHERE B.TH_Type=@TH_BillType";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND B.TH_TripType NOT IN ('PCF', 'IFFCO')";
                }
                else if (!triptype.Equals("PCF") && !triptype.Equals("IFFCO"))
                {
                    SELECTQUERY += " AND B.TH_TripType=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND B.TH_TripType=''";
                }

                if (!string.IsNullOrEmpty(entrytype))
                {
                    SELECTQUERY += " AND B.TH_EntryType=@TH_EntryType";
                }

                if (!string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND B.TH_GenType=@TH_GenType";
                }

                if (string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND (B.TH_GenType=@TH_GenType1 OR B.TH_GenType=@TH_GenType2)";
                }

                SELECTQUERY += " AND B.TH_Date BETWEEN @FROMDATE AND @TODATE";
                SELECTQUERY += " AND B.TH_THStatus<>@TH_THStatus";
                SELECTQUERY += " AND B.Session = @Session AND B.Firm = @Firm" + bsubfirm;

                SELECTQUERY += " GROUP BY B.TH_No";
                SELECTQUERY += " ) B), '') AS BillNo_OTHER,";

                // The total repeats the three bucket bill subqueries in full, because a SELECT
                // list cannot refer to its sibling aliases. Bucket totals of 150, 0 and 40 give
                // 190. Any change to a bucket subquery has to be made here too.
                SELECTQUERY += " (";
                SELECTQUERY += " ISNULL((SELECT SUM(B.MaxAmt) FROM (";
                SELECTQUERY += " SELECT MAX(ISNULL(B.TH_Amount, 0)) AS MaxAmt FROM TELRONO_TRIPHISTORY B";
                SELECTQUERY += " WHERE B.TH_Type=@TH_BillType";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND B.TH_TripType = 'PCF'";
                }
                else if (triptype.Equals("PCF"))
                {
                    SELECTQUERY += " AND B.TH_TripType=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND B.TH_TripType=''";
                }

                if (!string.IsNullOrEmpty(entrytype))
                {
                    SELECTQUERY += " AND B.TH_EntryType=@TH_EntryType";
                }

                if (!string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND B.TH_GenType=@TH_GenType";
                }

                if (string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND (B.TH_GenType=@TH_GenType1 OR B.TH_GenType=@TH_GenType2)";
                }

                SELECTQUERY += " AND B.TH_Date BETWEEN @FROMDATE AND @TODATE";
                SELECTQUERY += " AND B.TH_THStatus<>@TH_THStatus";
                SELECTQUERY += " AND B.Session = @Session AND B.Firm = @Firm" + bsubfirm;

                // Each bucket's ISNULL turns an empty bucket into 0 before the additions. A single
                // empty bucket therefore does not make the whole total null.
                SELECTQUERY += " GROUP BY B.TH_No) B), 0) +";

                SELECTQUERY += " ISNULL((SELECT SUM(B.MaxAmt) FROM (";
                SELECTQUERY += " SELECT MAX(ISNULL(B.TH_Amount, 0)) AS MaxAmt FROM TELRONO_TRIPHISTORY B";
                SELECTQUERY += " WHERE B.TH_Type=@TH_BillType";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND B.TH_TripType = 'IFFCO'";
                }
                else if (triptype.Equals("IFFCO"))
                {
                    SELECTQUERY += " AND B.TH_TripType=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND B.TH_TripType=''";
                }

                if (!string.IsNullOrEmpty(entrytype))
                {
                    SELECTQUERY += " AND B.TH_EntryType=@TH_EntryType";
                }

                if (!string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND B.TH_GenType=@TH_GenType";
                }

                if (string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND (B.TH_GenType=@TH_GenType1 OR B.TH_GenType=@TH_GenType2)";
                }

                SELECTQUERY += " AND B.TH_Date BETWEEN @FROMDATE AND @TODATE";
                SELECTQUERY += " AND B.TH_THStatus<>@TH_THStatus";
                SELECTQUERY += " AND B.Session = @Session AND B.Firm = @Firm" + bsubfirm;

                SELECTQUERY += " GROUP BY B.TH_No) B), 0) +";

                SELECTQUERY += " ISNULL((SELECT SUM(B.MaxAmt) FROM (";
                SELECTQUERY += " SELECT MAX(ISNULL(B.TH_Amount, 0)) AS MaxAmt FROM TELRONO_TRIPHISTORY B";
                SELECTQUERY += " WHERE B.TH_Type=@TH_BillType";

                if (string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND B.TH_TripType NOT IN ('PCF', 'IFFCO')";
                }
                else if (!triptype.Equals("PCF") && !triptype.Equals("IFFCO"))
                {
                    SELECTQUERY += " AND B.TH_TripType=@TH_TripType";
                }
                else
                {
                    SELECTQUERY += " AND B.TH_TripType=''";
                }

                if (!string.IsNullOrEmpty(entrytype))
                {
                    SELECTQUERY += " AND B.TH_EntryType=@TH_EntryType";
                }

                if (!string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND B.TH_GenType=@TH_GenType";
                }

                if (string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND (B.TH_GenType=@TH_GenType1 OR B.TH_GenType=@TH_GenType2)";
                }

                SELECTQUERY += " AND B.TH_Date BETWEEN @FROMDATE AND @TODATE";
                SELECTQUERY += " AND B.TH_THStatus<>@TH_THStatus";
                SELECTQUERY += " AND B.Session = @Session AND B.Firm = @Firm" + bsubfirm;

                SELECTQUERY += " GROUP BY B.TH_No) B), 0)";
                SELECTQUERY += " ) AS BillAmount_Total,";

                // Adds the seven ordinary expense sums listed at the start of the SELECT. Fuel,
                // rack, RR and bill figures are not included. Fooding 200, dala 100 and loading
                // 300, with the rest 0, give 600.
                SELECTQUERY += " (";
                SELECTQUERY += " ISNULL(SUM(T.TH_Fooding), 0) + ISNULL(SUM(T.TH_Dala), 0) + ISNULL(SUM(T.TH_LoadingAmount), 0) +";
                SELECTQUERY += " ISNULL(SUM(CASE WHEN T.TH_Type = 'TRIP' THEN T.TH_UnLoadingAmount ELSE 0 END), 0) +";
                SELECTQUERY += " ISNULL(SUM(T.TH_Chabeni), 0) + ISNULL(SUM(T.TH_DriverTripAmt), 0) + ISNULL(SUM(T.TH_OtherCharge), 0)";
                SELECTQUERY += " ) AS TH_TotalExpenses";

                SELECTQUERY += " FROM TELRONO_TRIPHISTORY T";

                // These conditions define the report rows. Deleted-status rows, those with
                // @TH_THStatus set to "D", are excluded here and in every subquery.
                SELECTQUERY += " WHERE T.TH_Date BETWEEN @FROMDATE AND @TODATE";
                SELECTQUERY += " AND T.TH_THStatus <> @TH_THStatus AND T.Session = @Session AND T.Firm = @Firm";
                // The sub-firm printed on the report, as the other trip reports filter it.
                if (!string.IsNullOrEmpty(subfirm))
                {
                    // The main rows use the same sub-firm filter as the bill subqueries, through
                    // the clause kept in the sub-firm string.
                    SELECTQUERY += " AND T.SubFirm = @SubFirm";
                }


                // Each location filter is added only when its text is non-empty. An empty filter
                // places no condition on that column.
                if (!string.IsNullOrEmpty(centerlocation))
                {
                    SELECTQUERY += " AND T.TH_CLocation=@TH_CLocation";
                }

                if (!string.IsNullOrEmpty(fromlocation))
                {
                    SELECTQUERY += " AND T.TH_FLocation=@TH_FLocation";
                }

                if (!string.IsNullOrEmpty(tolocation))
                {
                    SELECTQUERY += " AND T.TH_TLocation=@TH_TLocation";
                }

                if (!string.IsNullOrEmpty(entrytype))
                {
                    SELECTQUERY += " AND T.TH_EntryType=@TH_EntryType";
                }

                // When a trip type is chosen, only rows of that type remain. The rack columns of
                // the other buckets then sum to 0 on every row.
                if (!string.IsNullOrEmpty(triptype))
                {
                    SELECTQUERY += " AND T.TH_TripType=@TH_TripType";
                }

                if (!string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND T.TH_Type=@TH_Type";
                }

                // With no type filter, only rows of type 'Trip' or 'RR Trip' are reported.
                if (string.IsNullOrEmpty(type))
                {
                    SELECTQUERY += " AND (T.TH_Type=@TH_Type1 OR T.TH_Type=@TH_Type2)";
                }

                // Group by all non-aggregated fields including PrimaryKey/IDColumn and Session/Firm for safety
                SELECTQUERY += " GROUP BY T.TH_No,T.TH_VehicleNo, T.TH_Date, T.TH_CLocation, T.TH_FLocation, T.TH_TLocation, T.TH_Type, T.Session, T.Firm";
                // Sorts by date and then vehicle, so a vehicle's trips on one day sit together.
                // That is also the grouping the fuel window function uses.
                SELECTQUERY += " ORDER BY T.TH_Date, T.TH_VehicleNo";

                // The adapter takes the connection in its closed state. Fill opens it for the
                // query and closes it again afterwards.
                da = new SqlDataAdapter(SELECTQUERY, con);

                // Every parameter is added whether or not its clause was appended, so each
                // placeholder the builder can emit always has a value.
                da.SelectCommand.Parameters.AddWithValue("@TH_CLocation", centerlocation);
                da.SelectCommand.Parameters.AddWithValue("@TH_FLocation", fromlocation);
                da.SelectCommand.Parameters.AddWithValue("@TH_TLocation", tolocation);
                da.SelectCommand.Parameters.AddWithValue("@TH_EntryType", entrytype);
                da.SelectCommand.Parameters.AddWithValue("@TH_TripType", triptype);
                da.SelectCommand.Parameters.AddWithValue("@TH_BillType", "BILL");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type", type);
                da.SelectCommand.Parameters.AddWithValue("@TH_Type1", "Trip");
                da.SelectCommand.Parameters.AddWithValue("@TH_Type2", "RR Trip");
                da.SelectCommand.Parameters.AddWithValue("@TH_GenType", type);
                da.SelectCommand.Parameters.AddWithValue("@TH_GenType1", "Trip");
                da.SelectCommand.Parameters.AddWithValue("@TH_GenType2", "RR Trip");
                // The date strings are parsed with the current culture. A string that cannot be
                // parsed throws a FormatException, which the general catch shows in a message box.
                da.SelectCommand.Parameters.AddWithValue("@FROMDATE", Convert.ToDateTime(frmdate));
                da.SelectCommand.Parameters.AddWithValue("@TODATE", Convert.ToDateTime(todate));
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus", "D");
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                // Added even when empty; it is only referenced when a sub-firm was set.
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", subfirm);
                da.SelectCommand.Parameters.AddWithValue("@Firm", firm);

                // A fresh table on each load keeps rows from an earlier run out of the report.
                dt = new DataTable();
                da.Fill(dt);

                // With no matching rows, no report is loaded and the viewer stays blank without
                // any message.
                if (dt.Rows.Count>0)
                {
                    rd = new ReportDocument();
                    // The report definition is read from a fixed path on the local drive. If the
                    // file is missing, Load throws, and the general catch reports it.
                    rd.Load(@"C:\TMSSOFTWAREREPORTS\TRIPEXPENSESREPORT.rpt");
                
                    // The DataTable's column names must match the fields the report expects.
                    // Renaming a query alias breaks that binding.
                    rd.SetDataSource(dt);
                    // Each parameter name must exist in the report file. BILLINGAMOUNT is always
                    // sent as "0".
                    rd.SetParameterValue("BILLINGAMOUNT", "0");
                    rd.SetParameterValue("HEADER", header);
                    rd.SetParameterValue("RPHeader", rpheader);
                    rd.SetParameterValue("FIRM", firm);
                    rd.SetParameterValue("SUBFIRM", subfirm);
                    rd.SetParameterValue("SNO", sno);
                    
                    // Setting the source makes the viewer render the report. The document stays
                    // referenced in rd until the form closes.
                    crystalReportViewer1.ReportSource = rd;
                }
            }
            catch (SqlException ex)
            {
                // Both handlers only show the message. The form stays open with whatever the
                // viewer held, and the finally block still closes the connection.
                MessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Closing an already closed connection does nothing, so this holds on both the
                // success and failure paths.
                con.Close();
            }
        }
        /// <summary>
        /// The designer sets KeyPreview, so Escape reaches this handler even while the viewer has
        /// focus.
        /// </summary>
        private void TRIPEXPENSESFORM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Only OK closes the form. Cancel, or dismissing the box, leaves it open.
                DialogResult result = MessageBox.Show("DO YOU WANT TO CLOSE ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                if (result == DialogResult.OK)
                {
                    Close();
                }
            }
        }

        // Release Crystal resources on close to avoid lingering file locks
        private void TRIPEXPENSESFORM_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // rd is null when no report was loaded, in which case there is nothing to release.
                if (rd != null)
                {
                    // The viewer is detached first, so it no longer refers to the document while
                    // that document is closed and disposed.
                    crystalReportViewer1.ReportSource = null;
                    rd.Close();
                    rd.Dispose();
                    rd = null;
                    // Forcing a collection and waiting for finalizers runs any pending cleanup of
                    // the released report objects before the form finishes closing.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            catch (Exception ex)
            {
                // A failure is only reported. e.Cancel is never set, so the form still closes.
                MessageBox.Show("Error releasing report resources: " + ex.Message);
            }
        }
    }
}
