/*
 * Runs one filtered query over the trip history table that pairs each completed trip row with that
 * day's fuel purchases for its vehicle and with the billed rent for its challan, then derives
 * total expenses, a net amount and a profit or loss flag for each row. FINDDATA reads the form's
 * date masks, text boxes and combo boxes and appends a WHERE clause for each filled criterion.
 * Values go in as command parameters, and the rows are bound to whichever of three grids the radio
 * buttons select. It uses the form's connection, adapter, session and organization fields, and
 * replaces the dtPIFCI table on every call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;
using System.Speech.Synthesis;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using DGVPrinterHelper;
using DGVPrinter = DGVPrinterHelper.DGVPrinter;
using Microsoft.SqlServer.Management.Smo.Agent;
using System.Management;
using ExcelDataReader;
using OfficeOpenXml;
using ClosedXML.Excel;
using TripleDESCryptoHelper;
using Guna.UI2.WinForms;

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public partial class SHOWPCFIFFCOFCIDATA : Form
    {
        /*SHOW PCFIFFCOFCI DATA*/
        private void FINDDATA() 
        {
            // Everything from query building to grid binding sits in one try block. A bad date, a
            // grid with too few columns or a database error stops the whole search and shows a
            // message instead of partly updating the grids.
            try
            {
                // The query is built as text in this variable, and filters are appended in a fixed
                // order. Each appended clause names a parameter that is supplied further down, so
                // the two parts must stay in step when filters are added or removed.
                String QUERY = "";
                // Each fuel and bill subquery is grouped on exactly the keys it is joined on, so
                // every trip row meets at most one fuel group and one bill group and is never
                // duplicated. Every trip row of a vehicle on a given date receives that date's
                // full fuel total. ISNULL turns a missing join into 0. For example, rent 10000
                // against loading 500, unloading 300, driver 1000, fooding 200, chabeni 100, dala
                // 0, other 400 and fuel 6000 gives expenses 8500, net 1500 and 'P'. With no bill,
                // rent is 0, net is -8500 and the flag is 'L'. A net of exactly 0 gives 'NP-NL'.
                QUERY = "\r\nSELECT \r\n    t1.TH_Month,\r\n    t1.TH_Year,\r\n    t1.TH_Date,\r\n    t1.TH_CLocation,\r\n    t1.TH_EntryType,\r\n    t1.TH_VehicleNo,\r\n    t1.TH_PosId,\r\n    t1.TH_BillToId,\r\n    t1.TH_BillToName,\r\n    t1.TH_FLocation,\r\n    t1.TH_TLocation,\r\n    t1.TH_TMaterial,\r\n    t1.TH_ChallanNo,\r\n    t1.TH_Trip,\r\n    t1.TH_Match,\r\n    t1.TH_BAG,\r\n    t1.TH_BAGKG,\r\n    t1.TH_Weight,\r\n    t1.TH_LoadingRate,\r\n    t1.TH_LoadingAmount,\r\n    t1.TH_UnloadingRate,\r\n    t1.TH_UnLoadingAmount,\r\n    t1.TH_GN,\r\n    t1.TH_ACTKM,\r\n    t1.TH_DriverTripAmt,\r\n    t1.TH_Fooding,\r\n    t1.TH_Chabeni,\r\n    t1.TH_Dala,\r\n    t1.TH_OtherCharge,\r\n    t1.TH_ERTripRemark,\r\n    t1.TH_KMDIST,\r\n\r\n    ISNULL(f.TotalFuelQuantity,0) AS TotalFuelQuantity,\r\n    ISNULL(f.TotalFuelAmount,0) AS TotalFuelAmount,\r\n\r\n    (ISNULL(t1.TH_LoadingAmount,0) + ISNULL(t1.TH_UnLoadingAmount,0) + ISNULL(t1.TH_DriverTripAmt,0) +\r\n     ISNULL(t1.TH_Fooding,0) + ISNULL(t1.TH_Chabeni,0) + ISNULL(t1.TH_Dala,0) + ISNULL(t1.TH_OtherCharge,0) +\r\n     ISNULL(f.TotalFuelAmount,0)) AS TotalExpenses,\r\n\r\n    ISNULL(b.TotalRent,0) AS Rent,\r\n\r\n    ISNULL(b.TotalRent,0) -\r\n    (ISNULL(t1.TH_LoadingAmount,0) + ISNULL(t1.TH_UnLoadingAmount,0) + ISNULL(t1.TH_DriverTripAmt,0) +\r\n     ISNULL(t1.TH_Fooding,0) + ISNULL(t1.TH_Chabeni,0) + ISNULL(t1.TH_Dala,0) + ISNULL(t1.TH_OtherCharge,0) +\r\n     ISNULL(f.TotalFuelAmount,0)) AS NetAmount,\r\n\r\n    CASE \r\n        WHEN (ISNULL(b.TotalRent,0) -\r\n              (ISNULL(t1.TH_LoadingAmount,0) + ISNULL(t1.TH_UnLoadingAmount,0) + ISNULL(t1.TH_DriverTripAmt,0) +\r\n               ISNULL(t1.TH_Fooding,0) + ISNULL(t1.TH_Chabeni,0) + ISNULL(t1.TH_Dala,0) + ISNULL(t1.TH_OtherCharge,0) +\r\n               ISNULL(f.TotalFuelAmount,0))) < 0 THEN 'L'\r\n        WHEN (ISNULL(b.TotalRent,0) -\r\n              (ISNULL(t1.TH_LoadingAmount,0) + ISNULL(t1.TH_UnLoadingAmount,0) + ISNULL(t1.TH_DriverTripAmt,0) +\r\n               ISNULL(t1.TH_Fooding,0) + ISNULL(t1.TH_Chabeni,0) + ISNULL(t1.TH_Dala,0) + ISNULL(t1.TH_OtherCharge,0) +\r\n               ISNULL(f.TotalFuelAmount,0))) > 0 THEN 'P'\r\n        ELSE 'NP-NL'\r\n    END AS NetType\r\n\r\nFROM PCSNP_TRIPHISTORY t1\r\n\r\n-- Fuel aggregated separately\r\nLEFT JOIN (\r\n    SELECT \r\n        TH_VehicleNo,\r\n        TH_ENTRYDATE,\r\n        Session,\r\n        Firm,\r\n        SUM(ISNULL(TH_QUANTITY,0)) AS TotalFuelQuantity,\r\n        SUM(ISNULL(TH_AMOUNT,0)) AS TotalFuelAmount\r\n    FROM PCSNP_TRIPHISTORY\r\n    WHERE TH_TripType = @TH_TripType2\r\n      AND TH_Type = @TH_Type2\r\n      AND TH_THStatus = @TH_THStatus2\r\n    GROUP BY TH_VehicleNo, TH_ENTRYDATE, Session, Firm\r\n) f ON t1.TH_Date = f.TH_ENTRYDATE \r\n   AND t1.TH_VehicleNo = f.TH_VehicleNo\r\n   AND t1.Session = f.Session \r\n   AND t1.Firm = f.Firm\r\n\r\n-- Bill aggregated separately\r\nLEFT JOIN (\r\n    SELECT \r\n        TH_BiltyNo,\r\n        TH_EntryType,\r\n        TH_TripType,\r\n        Session,\r\n        Firm,\r\n        SUM(TH_GROSSAMOUNT) AS TotalRent\r\n    FROM PCSNP_TRIPHISTORY\r\n    WHERE TH_Type = @TH_Type3\r\n      AND TH_THStatus = @TH_THStatus3\r\n    GROUP BY TH_BiltyNo, TH_EntryType, TH_TripType, Session, Firm\r\n) b ON t1.TH_ChallanNo = b.TH_BiltyNo\r\n   AND t1.TH_EntryType = b.TH_EntryType\r\n   AND t1.TH_TripType = b.TH_TripType\r\n   AND t1.Session = b.Session\r\n   AND t1.Firm = b.Firm\r\n\r\nWHERE t1.TH_Type = @TH_Type1\r\n  AND t1.TH_THStatus = @TH_THStatus1\r\n  AND t1.Session = @Session\r\n  AND t1.Firm = @Firm\r\n";

                // The three date checks are mutually exclusive, so at most one date clause is
                // added. When neither mask is full, no date filter applies. MaskFull only says
                // every required position holds a character, not that the text forms a real date.
                if (maskedTBFromDate.MaskFull == true && maskedTBToDate.MaskFull == false)
                {
                    QUERY = QUERY + " AND t1.TH_Date >= @FromDate";
                }
                // With only the end date filled, every trip up to and including that date is
                // returned, back to the earliest record in the session.
                if (maskedTBFromDate.MaskFull == false && maskedTBToDate.MaskFull == true)
                {
                    QUERY = QUERY + " AND t1.TH_Date <= @ToDate";
                }
                // BETWEEN is inclusive at both ends, so trips dated on the from date and on the to
                // date are both returned.
                if (maskedTBFromDate.MaskFull == true && maskedTBToDate.MaskFull == true)
                {
                    QUERY = QUERY + " AND t1.TH_Date BETWEEN @FromDate AND @ToDate";
                }
                // Text filters are tested after trimming, so a box holding only spaces counts as
                // empty and adds no clause. The value sent later is trimmed the same way.
                if (!string.IsNullOrEmpty(txtVEHICLENO.Text.Trim()))
                {
                    QUERY = QUERY + " AND t1.TH_VehicleNo = @TH_VehicleNo";
                }
                if (!string.IsNullOrEmpty(txtCHALLANNO.Text.Trim()))
                {
                    QUERY = QUERY + " AND t1.TH_ChallanNo = @TH_ChallanNo";
                }
                // The challan status combo is read as its text. "Y" keeps matched rows, and any
                // other non-empty text keeps unmatched ones.
                if (!string.IsNullOrEmpty(cmbCHALLANSTATUS.Text.Trim()))
                {
                    if (cmbCHALLANSTATUS.Text.Trim().Equals("Y"))
                    {
                        QUERY = QUERY + " AND t1.TH_MATCH = 'Y'";
                    }
                    else
                    {
                        // ISNULL(...,'') = '' keeps rows where the column is NULL as well as rows
                        // holding an empty string, so both count as not matched.
                        QUERY = QUERY + " AND ISNULL(t1.TH_MATCH,'') = ''";
                    }
                }
                // The trip status filter follows the same rule as the challan status: "Y" selects
                // flagged trips, and any other non-empty text selects rows whose flag is NULL or
                // empty.
                if (!string.IsNullOrEmpty(cmbTRIPSTATUS.Text.Trim()))
                {
                    if (cmbTRIPSTATUS.Text.Trim().Equals("Y"))
                    {
                        QUERY = QUERY + " AND t1.TH_TRIP = 'Y'";
                    }
                    else
                    {
                        QUERY = QUERY + " AND ISNULL(t1.TH_TRIP,'') = ''";
                    }
                }
                // This compares the centre location exactly, not as a partial match, so the typed
                // text must equal the stored value apart from the trimming applied here.
                if (!string.IsNullOrEmpty(txtCENTER.Text.Trim()))
                {
                    QUERY = QUERY + " AND t1.TH_CLocation = @TH_CLocation";
                }
                // The from and to location checks cover the three filled combinations separately,
                // so at most one of these clauses is appended, and each parameter it names is
                // always supplied below.
                if (!string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim()) && (string.IsNullOrEmpty(txtTOLOCATION.Text.Trim())))
                {
                    QUERY = QUERY + " AND t1.TH_FLocation = @TH_FLocation";
                }
                if (string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim()) && !(string.IsNullOrEmpty(txtTOLOCATION.Text.Trim())))
                {
                    QUERY = QUERY + " AND t1.TH_TLocation = @TH_TLocation";
                }
                // With both locations filled, a row must match both the origin and the
                // destination.
                if (!string.IsNullOrEmpty(txtFROMLOCATION.Text.Trim()) && !(string.IsNullOrEmpty(txtTOLOCATION.Text.Trim())))
                {
                    QUERY = QUERY + " AND t1.TH_FLocation = @TH_FLocation AND t1.TH_TLocation = @TH_TLocation";
                }
                if (!string.IsNullOrEmpty(txtPARTYID.Text.Trim()))
                {
                    QUERY = QUERY + " AND t1.TH_BillToId = @TH_BillToId";
                }
                if (!string.IsNullOrEmpty(cmbENTRYTYPE.Text.Trim()))
                {
                    QUERY = QUERY + " AND t1.TH_EntryType = @TH_EntryType";
                }
                // The type combo filters on the trip type column of the main trip rows. It is a
                // separate parameter from the fuel subquery's fixed trip type, so the two never
                // share a value.
                if (!string.IsNullOrEmpty(cmbTYPE.Text.Trim()))
                {
                    QUERY = QUERY + " AND t1.TH_TripType = @TH_TripType1";
                }
                // ORDER BY has to come last in the statement. Any new filter must be appended
                // before this line, or the text no longer forms valid SQL.
                QUERY = QUERY + " ORDER BY t1.TH_ID";
                // The adapter is rebuilt on every search, so parameters from an earlier run never
                // carry over. Its select command runs on the form's shared connection.
                da = new SqlDataAdapter(QUERY, con);
                if (maskedTBFromDate.MaskFull == true && maskedTBToDate.MaskFull == false)
                {
                    // Convert.ToDateTime parses the masked text with the current culture. A full
                    // mask holding an impossible date, such as a 31st of a 30-day month, throws
                    // FormatException, which the general catch reports.
                    da.SelectCommand.Parameters.AddWithValue("@FromDate", Convert.ToDateTime(maskedTBFromDate.Text));
                }
                if (maskedTBFromDate.MaskFull == false && maskedTBToDate.MaskFull == true)
                {
                    da.SelectCommand.Parameters.AddWithValue("@ToDate", Convert.ToDateTime(maskedTBToDate.Text));
                }
                if (maskedTBFromDate.MaskFull == true && maskedTBToDate.MaskFull == true)
                {
                    // The same date conditions as when the query was built decide which date
                    // parameters exist, so every date placeholder in the text gets a value.
                    da.SelectCommand.Parameters.AddWithValue("@FromDate", Convert.ToDateTime(maskedTBFromDate.Text));
                    da.SelectCommand.Parameters.AddWithValue("@ToDate", Convert.ToDateTime(maskedTBToDate.Text));
                }
                // The text-filter parameters are added whether or not their clause was appended.
                // Only the names that appear in the query text are referenced when it runs.
                da.SelectCommand.Parameters.AddWithValue("@TH_VehicleNo", (txtVEHICLENO.Text.Trim()));
                da.SelectCommand.Parameters.AddWithValue("@TH_ChallanNo", (txtCHALLANNO.Text.Trim()));
                da.SelectCommand.Parameters.AddWithValue("@TH_FLocation", (txtFROMLOCATION.Text.Trim()));
                da.SelectCommand.Parameters.AddWithValue("@TH_TLocation", (txtTOLOCATION.Text.Trim()));
                da.SelectCommand.Parameters.AddWithValue("@TH_CLocation", (txtCENTER.Text.Trim()));
                da.SelectCommand.Parameters.AddWithValue("@TH_BillToId", (txtPARTYID.Text.Trim()));
                da.SelectCommand.Parameters.AddWithValue("@TH_EntryType", (cmbENTRYTYPE.Text.Trim()));
                da.SelectCommand.Parameters.AddWithValue("@TH_TripType1", (cmbTYPE.Text.Trim()));
                // These fixed values restrict the main rows to completed trip records. The status
                // value "C" is used for all three row sets, so fuel and bills are also counted
                // only when they have that status.
                da.SelectCommand.Parameters.AddWithValue("@TH_Type1", ("Trip"));
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus1", ("C"));
                // The fuel subquery sums only rows whose trip type is "Fuel" and whose type is
                // "PURCHASE". Other record kinds in the same table never add to fuel totals.
                da.SelectCommand.Parameters.AddWithValue("@TH_TripType2", ("Fuel"));
                da.SelectCommand.Parameters.AddWithValue("@TH_Type2", ("PURCHASE"));
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus2", ("C"));
                // The bill subquery sums the gross amount of "BILL" rows per bilty number, entry
                // type and trip type. That sum becomes the Rent that the expenses are subtracted
                // from.
                da.SelectCommand.Parameters.AddWithValue("@TH_Type3", ("BILL"));
                da.SelectCommand.Parameters.AddWithValue("@TH_THStatus3", ("C"));
                // Session and firm scope the main rows, and the join conditions carry the same
                // scope into both subqueries, so fuel and bills are never taken from another
                // session or firm.
                da.SelectCommand.Parameters.AddWithValue("@Session", (session));
                da.SelectCommand.Parameters.AddWithValue("@SubFirm", (organization));
                // Both firm-related parameters carry the organization value. The query text only
                // refers to @Firm.
                da.SelectCommand.Parameters.AddWithValue("@Firm", (organization));
                // A fresh table is created for each search, so rows from the previous result never
                // mix with the new ones.
                dtPIFCI = new DataTable();
                // Fill opens the connection if it is closed and runs the query. A query error
                // raises SqlException before any grid is touched, so the grids keep their previous
                // data.
                da.Fill(dtPIFCI);
                // When no rows match, every grid is emptied, so no earlier result stays on show.
                if (dtPIFCI.Rows.Count > 0)
                {
                    /*Get data of Grid 1*/
                    if (rbtnGridOne.Checked == true)
                    {
                        // The other two grids are unbound first, so the result table is bound to
                        // only one grid at a time.
                        dgvFCIENTRYONE.DataSource = null;
                        dgvFCIENTRYTWO.DataSource = null;
                        // AutoGenerateColumns must be false before DataSource is set. Otherwise
                        // the grid would add a column for every field of the result next to the
                        // designed ones.
                        dgvPCFIFFCOENTRY.AutoGenerateColumns = false;
                        // Columns are addressed by position, so this grid needs at least 34
                        // designed columns. With fewer, indexing throws, and the general catch
                        // reports it. Each DataPropertyName must match a column alias in the
                        // query, or that column stays empty.
                        dgvPCFIFFCOENTRY.Columns[0].Name = "TH_Date";
                        dgvPCFIFFCOENTRY.Columns[0].DataPropertyName = "TH_Date";
                        dgvPCFIFFCOENTRY.Columns[1].Name = "TH_BillToId";
                        dgvPCFIFFCOENTRY.Columns[1].DataPropertyName = "TH_BillToId";
                        dgvPCFIFFCOENTRY.Columns[2].Name = "TH_BillToName";
                        dgvPCFIFFCOENTRY.Columns[2].DataPropertyName = "TH_BillToName";
                        dgvPCFIFFCOENTRY.Columns[3].Name = "TH_CLocation";
                        dgvPCFIFFCOENTRY.Columns[3].DataPropertyName = "TH_CLocation";
                        dgvPCFIFFCOENTRY.Columns[4].Name = "TH_EntryType";
                        dgvPCFIFFCOENTRY.Columns[4].DataPropertyName = "TH_EntryType";
                        dgvPCFIFFCOENTRY.Columns[5].Name = "TH_VehicleNo";
                        dgvPCFIFFCOENTRY.Columns[5].DataPropertyName = "TH_VehicleNo";
                        dgvPCFIFFCOENTRY.Columns[6].Name = "TH_FLocation";
                        dgvPCFIFFCOENTRY.Columns[6].DataPropertyName = "TH_FLocation";
                        dgvPCFIFFCOENTRY.Columns[7].Name = "TH_TLocation";
                        dgvPCFIFFCOENTRY.Columns[7].DataPropertyName = "TH_TLocation";
                        dgvPCFIFFCOENTRY.Columns[8].Name = "TH_TMaterial";
                        dgvPCFIFFCOENTRY.Columns[8].DataPropertyName = "TH_TMaterial";
                        dgvPCFIFFCOENTRY.Columns[9].Name = "TH_ChallanNo";
                        dgvPCFIFFCOENTRY.Columns[9].DataPropertyName = "TH_ChallanNo";
                        dgvPCFIFFCOENTRY.Columns[10].Name = "TH_Trip";
                        dgvPCFIFFCOENTRY.Columns[10].DataPropertyName = "TH_Trip";
                        dgvPCFIFFCOENTRY.Columns[11].Name = "TH_Match";
                        dgvPCFIFFCOENTRY.Columns[11].DataPropertyName = "TH_Match";
                        dgvPCFIFFCOENTRY.Columns[12].Name = "TH_BAG";
                        dgvPCFIFFCOENTRY.Columns[12].DataPropertyName = "TH_BAG";
                        dgvPCFIFFCOENTRY.Columns[13].Name = "TH_BAGKG";
                        dgvPCFIFFCOENTRY.Columns[13].DataPropertyName = "TH_BAGKG";
                        dgvPCFIFFCOENTRY.Columns[14].Name = "TH_Weight";
                        dgvPCFIFFCOENTRY.Columns[14].DataPropertyName = "TH_Weight";
                        dgvPCFIFFCOENTRY.Columns[15].Name = "TH_LoadingRate";
                        dgvPCFIFFCOENTRY.Columns[15].DataPropertyName = "TH_LoadingRate";
                        dgvPCFIFFCOENTRY.Columns[16].Name = "TH_LoadingAmount";
                        dgvPCFIFFCOENTRY.Columns[16].DataPropertyName = "TH_LoadingAmount";
                        dgvPCFIFFCOENTRY.Columns[17].Name = "TH_UnloadingRate";
                        dgvPCFIFFCOENTRY.Columns[17].DataPropertyName = "TH_UnloadingRate";
                        dgvPCFIFFCOENTRY.Columns[18].Name = "TH_UnLoadingAmount";
                        dgvPCFIFFCOENTRY.Columns[18].DataPropertyName = "TH_UnLoadingAmount";
                        dgvPCFIFFCOENTRY.Columns[19].Name = "TH_GN";
                        dgvPCFIFFCOENTRY.Columns[19].DataPropertyName = "TH_GN";
                        dgvPCFIFFCOENTRY.Columns[20].Name = "TH_ACTKM";
                        dgvPCFIFFCOENTRY.Columns[20].DataPropertyName = "TH_ACTKM";
                        dgvPCFIFFCOENTRY.Columns[21].Name = "TH_DriverTripAmt";
                        dgvPCFIFFCOENTRY.Columns[21].DataPropertyName = "TH_DriverTripAmt";
                        dgvPCFIFFCOENTRY.Columns[22].Name = "TH_Fooding";
                        dgvPCFIFFCOENTRY.Columns[22].DataPropertyName = "TH_Fooding";
                        dgvPCFIFFCOENTRY.Columns[23].Name = "TH_Chabeni";
                        dgvPCFIFFCOENTRY.Columns[23].DataPropertyName = "TH_Chabeni";
                        dgvPCFIFFCOENTRY.Columns[24].Name = "TH_Dala";
                        dgvPCFIFFCOENTRY.Columns[24].DataPropertyName = "TH_Dala";
                        dgvPCFIFFCOENTRY.Columns[25].Name = "TH_OtherCharge";
                        dgvPCFIFFCOENTRY.Columns[25].DataPropertyName = "TH_OtherCharge";
                        dgvPCFIFFCOENTRY.Columns[26].Name = "TH_ERTripRemark";
                        dgvPCFIFFCOENTRY.Columns[26].DataPropertyName = "TH_ERTripRemark";
                        dgvPCFIFFCOENTRY.Columns[27].Name = "TH_KMDIST";
                        dgvPCFIFFCOENTRY.Columns[27].DataPropertyName = "TH_KMDIST";
                        dgvPCFIFFCOENTRY.Columns[28].Name = "TotalFuelQuantity";
                        dgvPCFIFFCOENTRY.Columns[28].DataPropertyName = "TotalFuelQuantity";
                        dgvPCFIFFCOENTRY.Columns[29].Name = "TotalFuelAmount";
                        dgvPCFIFFCOENTRY.Columns[29].DataPropertyName = "TotalFuelAmount";
                        dgvPCFIFFCOENTRY.Columns[30].Name = "TotalExpenses";
                        dgvPCFIFFCOENTRY.Columns[30].DataPropertyName = "TotalExpenses";
                        dgvPCFIFFCOENTRY.Columns[31].Name = "Rent";
                        dgvPCFIFFCOENTRY.Columns[31].DataPropertyName = "Rent";
                        dgvPCFIFFCOENTRY.Columns[32].Name = "NetAmount";
                        dgvPCFIFFCOENTRY.Columns[32].DataPropertyName = "NetAmount";
                        dgvPCFIFFCOENTRY.Columns[33].Name = "NetType";
                        dgvPCFIFFCOENTRY.Columns[33].DataPropertyName = "NetType";
                        // Binding after the mapping lets each designed column pick up its field by
                        // DataPropertyName at bind time.
                        dgvPCFIFFCOENTRY.DataSource = dtPIFCI;
                        // Binding selects the first cell by default. Clearing it leaves no row
                        // highlighted after a search.
                        dgvPCFIFFCOENTRY.ClearSelection();
                    }
                    else
                    {
                        // When this grid's radio button is not checked, its old data is removed so
                        // it cannot show a stale result.
                        dgvPCFIFFCOENTRY.DataSource = null;
                    }

                    /*Get data of Grid 2*/
                    if (rbtnGridTwo.Checked == true)
                    {
                        // The same one-grid-at-a-time rule applies here. The other two grids are
                        // cleared before this one is bound.
                        dgvPCFIFFCOENTRY.DataSource = null;
                        dgvFCIENTRYTWO.DataSource = null;
                        // This grid needs at least 34 designed columns. Its order differs from the
                        // first grid, with centre, entry type and vehicle placed before the party
                        // columns.
                        dgvFCIENTRYONE.AutoGenerateColumns = false;
                        dgvFCIENTRYONE.Columns[0].Name = "TH_Date";
                        dgvFCIENTRYONE.Columns[0].DataPropertyName = "TH_Date";
                        dgvFCIENTRYONE.Columns[1].Name = "TH_CLocation";
                        dgvFCIENTRYONE.Columns[1].DataPropertyName = "TH_CLocation";
                        dgvFCIENTRYONE.Columns[2].Name = "TH_EntryType";
                        dgvFCIENTRYONE.Columns[2].DataPropertyName = "TH_EntryType";
                        dgvFCIENTRYONE.Columns[3].Name = "TH_VehicleNo";
                        dgvFCIENTRYONE.Columns[3].DataPropertyName = "TH_VehicleNo";
                        dgvFCIENTRYONE.Columns[4].Name = "TH_BillToId";
                        dgvFCIENTRYONE.Columns[4].DataPropertyName = "TH_BillToId";
                        dgvFCIENTRYONE.Columns[5].Name = "TH_BillToName";
                        dgvFCIENTRYONE.Columns[5].DataPropertyName = "TH_BillToName";
                        dgvFCIENTRYONE.Columns[6].Name = "TH_FLocation";
                        dgvFCIENTRYONE.Columns[6].DataPropertyName = "TH_FLocation";
                        dgvFCIENTRYONE.Columns[7].Name = "TH_TLocation";
                        dgvFCIENTRYONE.Columns[7].DataPropertyName = "TH_TLocation";
                        dgvFCIENTRYONE.Columns[8].Name = "TH_TMaterial";
                        dgvFCIENTRYONE.Columns[8].DataPropertyName = "TH_TMaterial";
                        dgvFCIENTRYONE.Columns[9].Name = "TH_ChallanNo";
                        dgvFCIENTRYONE.Columns[9].DataPropertyName = "TH_ChallanNo";
                        dgvFCIENTRYONE.Columns[10].Name = "TH_Trip";
                        dgvFCIENTRYONE.Columns[10].DataPropertyName = "TH_Trip";
                        dgvFCIENTRYONE.Columns[11].Name = "TH_Match";
                        dgvFCIENTRYONE.Columns[11].DataPropertyName = "TH_Match";
                        dgvFCIENTRYONE.Columns[12].Name = "TH_BAG";
                        dgvFCIENTRYONE.Columns[12].DataPropertyName = "TH_BAG";
                        dgvFCIENTRYONE.Columns[13].Name = "TH_BAGKG";
                        dgvFCIENTRYONE.Columns[13].DataPropertyName = "TH_BAGKG";
                        dgvFCIENTRYONE.Columns[14].Name = "TH_Weight";
                        dgvFCIENTRYONE.Columns[14].DataPropertyName = "TH_Weight";
                        dgvFCIENTRYONE.Columns[15].Name = "TH_LoadingRate";
                        dgvFCIENTRYONE.Columns[15].DataPropertyName = "TH_LoadingRate";
                        dgvFCIENTRYONE.Columns[16].Name = "TH_LoadingAmount";
                        dgvFCIENTRYONE.Columns[16].DataPropertyName = "TH_LoadingAmount";
                        dgvFCIENTRYONE.Columns[17].Name = "TH_UnloadingRate";
                        dgvFCIENTRYONE.Columns[17].DataPropertyName = "TH_UnloadingRate";
                        dgvFCIENTRYONE.Columns[18].Name = "TH_UnLoadingAmount";
                        dgvFCIENTRYONE.Columns[18].DataPropertyName = "TH_UnLoadingAmount";
                        dgvFCIENTRYONE.Columns[19].Name = "TH_GN";
                        dgvFCIENTRYONE.Columns[19].DataPropertyName = "TH_GN";
                        dgvFCIENTRYONE.Columns[20].Name = "TH_ACTKM";
                        dgvFCIENTRYONE.Columns[20].DataPropertyName = "TH_ACTKM";
                        dgvFCIENTRYONE.Columns[21].Name = "TH_DriverTripAmt";
                        dgvFCIENTRYONE.Columns[21].DataPropertyName = "TH_DriverTripAmt";
                        dgvFCIENTRYONE.Columns[22].Name = "TH_Fooding";
                        dgvFCIENTRYONE.Columns[22].DataPropertyName = "TH_Fooding";
                        dgvFCIENTRYONE.Columns[23].Name = "TH_Chabeni";
                        dgvFCIENTRYONE.Columns[23].DataPropertyName = "TH_Chabeni";
                        dgvFCIENTRYONE.Columns[24].Name = "TH_Dala";
                        dgvFCIENTRYONE.Columns[24].DataPropertyName = "TH_Dala";
                        dgvFCIENTRYONE.Columns[25].Name = "TH_OtherCharge";
                        dgvFCIENTRYONE.Columns[25].DataPropertyName = "TH_OtherCharge";
                        dgvFCIENTRYONE.Columns[26].Name = "TH_ERTripRemark";
                        dgvFCIENTRYONE.Columns[26].DataPropertyName = "TH_ERTripRemark";
                        dgvFCIENTRYONE.Columns[27].Name = "TH_KMDIST";
                        dgvFCIENTRYONE.Columns[27].DataPropertyName = "TH_KMDIST";
                        dgvFCIENTRYONE.Columns[28].Name = "TotalFuelQuantity";
                        dgvFCIENTRYONE.Columns[28].DataPropertyName = "TotalFuelQuantity";
                        dgvFCIENTRYONE.Columns[29].Name = "TotalFuelAmount";
                        dgvFCIENTRYONE.Columns[29].DataPropertyName = "TotalFuelAmount";
                        dgvFCIENTRYONE.Columns[30].Name = "TotalExpenses";
                        dgvFCIENTRYONE.Columns[30].DataPropertyName = "TotalExpenses";
                        dgvFCIENTRYONE.Columns[31].Name = "Rent";
                        dgvFCIENTRYONE.Columns[31].DataPropertyName = "Rent";
                        dgvFCIENTRYONE.Columns[32].Name = "NetAmount";
                        dgvFCIENTRYONE.Columns[32].DataPropertyName = "NetAmount";
                        dgvFCIENTRYONE.Columns[33].Name = "NetType";
                        dgvFCIENTRYONE.Columns[33].DataPropertyName = "NetType";
                        dgvFCIENTRYONE.DataSource = dtPIFCI;
                        dgvFCIENTRYONE.ClearSelection();
                    }
                    else
                    {
                        // Unbinding this grid when its option is not chosen covers the case where
                        // an earlier search had shown results here.
                        dgvFCIENTRYONE.DataSource = null;
                    }

                    /*Get data of Grid 3*/
                    if (rbtnGridThree.Checked == true)
                    {
                        // The third layout clears the other two grids before binding, like the
                        // first two.
                        dgvPCFIFFCOENTRY.DataSource = null;
                        dgvFCIENTRYONE.DataSource = null;
                        // This layout maps 37 columns, three more than the other grids: month,
                        // year and the PosId field. The grid therefore needs at least 37 designed
                        // columns.
                        dgvFCIENTRYTWO.AutoGenerateColumns = false;
                        dgvFCIENTRYTWO.Columns[0].Name = "TH_Month";
                        dgvFCIENTRYTWO.Columns[0].DataPropertyName = "TH_Month";
                        dgvFCIENTRYTWO.Columns[1].Name = "TH_Year";
                        dgvFCIENTRYTWO.Columns[1].DataPropertyName = "TH_Year";
                        dgvFCIENTRYTWO.Columns[2].Name = "TH_Date";
                        dgvFCIENTRYTWO.Columns[2].DataPropertyName = "TH_Date";
                        dgvFCIENTRYTWO.Columns[3].Name = "TH_CLocation";
                        dgvFCIENTRYTWO.Columns[3].DataPropertyName = "TH_CLocation";
                        dgvFCIENTRYTWO.Columns[4].Name = "TH_EntryType";
                        dgvFCIENTRYTWO.Columns[4].DataPropertyName = "TH_EntryType";
                        dgvFCIENTRYTWO.Columns[5].Name = "TH_VehicleNo";
                        dgvFCIENTRYTWO.Columns[5].DataPropertyName = "TH_VehicleNo";
                        dgvFCIENTRYTWO.Columns[6].Name = "TH_PosId";
                        dgvFCIENTRYTWO.Columns[6].DataPropertyName = "TH_PosId";
                        dgvFCIENTRYTWO.Columns[7].Name = "TH_BillToId";
                        dgvFCIENTRYTWO.Columns[7].DataPropertyName = "TH_BillToId";
                        dgvFCIENTRYTWO.Columns[8].Name = "TH_BillToName";
                        dgvFCIENTRYTWO.Columns[8].DataPropertyName = "TH_BillToName";
                        dgvFCIENTRYTWO.Columns[9].Name = "TH_TMaterial";
                        dgvFCIENTRYTWO.Columns[9].DataPropertyName = "TH_TMaterial";
                        dgvFCIENTRYTWO.Columns[10].Name = "TH_ChallanNo";
                        dgvFCIENTRYTWO.Columns[10].DataPropertyName = "TH_ChallanNo";
                        dgvFCIENTRYTWO.Columns[11].Name = "TH_FLocation";
                        dgvFCIENTRYTWO.Columns[11].DataPropertyName = "TH_FLocation";
                        dgvFCIENTRYTWO.Columns[12].Name = "TH_TLocation";
                        dgvFCIENTRYTWO.Columns[12].DataPropertyName = "TH_TLocation";
                        dgvFCIENTRYTWO.Columns[13].Name = "TH_Trip";
                        dgvFCIENTRYTWO.Columns[13].DataPropertyName = "TH_Trip";
                        dgvFCIENTRYTWO.Columns[14].Name = "TH_Match";
                        dgvFCIENTRYTWO.Columns[14].DataPropertyName = "TH_Match";
                        dgvFCIENTRYTWO.Columns[15].Name = "TH_BAG";
                        dgvFCIENTRYTWO.Columns[15].DataPropertyName = "TH_BAG";
                        dgvFCIENTRYTWO.Columns[16].Name = "TH_BAGKG";
                        dgvFCIENTRYTWO.Columns[16].DataPropertyName = "TH_BAGKG";
                        dgvFCIENTRYTWO.Columns[17].Name = "TH_Weight";
                        dgvFCIENTRYTWO.Columns[17].DataPropertyName = "TH_Weight";
                        dgvFCIENTRYTWO.Columns[18].Name = "TH_LoadingRate";
                        dgvFCIENTRYTWO.Columns[18].DataPropertyName = "TH_LoadingRate";
                        dgvFCIENTRYTWO.Columns[19].Name = "TH_LoadingAmount";
                        dgvFCIENTRYTWO.Columns[19].DataPropertyName = "TH_LoadingAmount";
                        dgvFCIENTRYTWO.Columns[20].Name = "TH_UnloadingRate";
                        dgvFCIENTRYTWO.Columns[20].DataPropertyName = "TH_UnloadingRate";
                        dgvFCIENTRYTWO.Columns[21].Name = "TH_UnLoadingAmount";
                        dgvFCIENTRYTWO.Columns[21].DataPropertyName = "TH_UnLoadingAmount";
                        dgvFCIENTRYTWO.Columns[22].Name = "TH_GN";
                        dgvFCIENTRYTWO.Columns[22].DataPropertyName = "TH_GN";
                        dgvFCIENTRYTWO.Columns[23].Name = "TH_ACTKM";
                        dgvFCIENTRYTWO.Columns[23].DataPropertyName = "TH_ACTKM";
                        dgvFCIENTRYTWO.Columns[24].Name = "TH_DriverTripAmt";
                        dgvFCIENTRYTWO.Columns[24].DataPropertyName = "TH_DriverTripAmt";
                        dgvFCIENTRYTWO.Columns[25].Name = "TH_Fooding";
                        dgvFCIENTRYTWO.Columns[25].DataPropertyName = "TH_Fooding";
                        dgvFCIENTRYTWO.Columns[26].Name = "TH_Chabeni";
                        dgvFCIENTRYTWO.Columns[26].DataPropertyName = "TH_Chabeni";
                        dgvFCIENTRYTWO.Columns[27].Name = "TH_Dala";
                        dgvFCIENTRYTWO.Columns[27].DataPropertyName = "TH_Dala";
                        dgvFCIENTRYTWO.Columns[28].Name = "TH_OtherCharge";
                        dgvFCIENTRYTWO.Columns[28].DataPropertyName = "TH_OtherCharge";
                        dgvFCIENTRYTWO.Columns[29].Name = "TH_ERTripRemark";
                        dgvFCIENTRYTWO.Columns[29].DataPropertyName = "TH_ERTripRemark";
                        dgvFCIENTRYTWO.Columns[30].Name = "TH_KMDIST";
                        dgvFCIENTRYTWO.Columns[30].DataPropertyName = "TH_KMDIST";
                        dgvFCIENTRYTWO.Columns[31].Name = "TotalFuelQuantity";
                        dgvFCIENTRYTWO.Columns[31].DataPropertyName = "TotalFuelQuantity";
                        dgvFCIENTRYTWO.Columns[32].Name = "TotalFuelAmount";
                        dgvFCIENTRYTWO.Columns[32].DataPropertyName = "TotalFuelAmount";
                        dgvFCIENTRYTWO.Columns[33].Name = "TotalExpenses";
                        dgvFCIENTRYTWO.Columns[33].DataPropertyName = "TotalExpenses";
                        dgvFCIENTRYTWO.Columns[34].Name = "Rent";
                        dgvFCIENTRYTWO.Columns[34].DataPropertyName = "Rent";
                        dgvFCIENTRYTWO.Columns[35].Name = "NetAmount";
                        dgvFCIENTRYTWO.Columns[35].DataPropertyName = "NetAmount";
                        dgvFCIENTRYTWO.Columns[36].Name = "NetType";
                        dgvFCIENTRYTWO.Columns[36].DataPropertyName = "NetType";
                        // All three layouts bind the same dtPIFCI table and differ only in which
                        // fields their columns show and in what order.
                        dgvFCIENTRYTWO.DataSource = dtPIFCI;
                        dgvFCIENTRYTWO.ClearSelection();
                    }
                    else
                    {
                        // If no radio button is checked, all three grids end up unbound even when
                        // rows were found.
                        dgvFCIENTRYTWO.DataSource = null;
                    }
                }
                else
                {
                    dgvPCFIFFCOENTRY.DataSource = null;
                    dgvFCIENTRYONE.DataSource = null;
                    dgvFCIENTRYTWO.DataSource = null;
                }
            }
            catch (SqlException exSql)
            {
                // SqlException must be caught before the general Exception, which would otherwise
                // catch it first and make this clause a compile error. ToString shows the full
                // exception text with its stack trace.
                MessageBox.Show(exSql.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Anything else lands here, such as a date that cannot be parsed or a column index
                // beyond a grid's designed columns.
                MessageBox.Show(ex.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closing in finally returns the shared connection to the closed state on success
                // and on every caught error. Close on a connection that is already closed does
                // nothing.
                con.Close();
            }
        }
    }
}
