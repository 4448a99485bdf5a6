/*
 * Tests drive the material, location and route import-export screen as the logged-in main form
 * opens it. Each round-trip test seeds rows with its own prefix, creates the blank format and
 * exports, then deletes or alters those rows by SQL, imports the exported workbook and checks that
 * the database holds the seeded values again. Open, Click and ExportThenImport share that flow,
 * and their order matters: the type is picked before any button is pressed, and the SQL changes
 * run only after the export has been written. The last test checks that a missing workbook is
 * refused and that New resets the type and the path.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TRANSPORTMANAGEMENTSOFTWARE.TESTS.TestSupport;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    public class IMPORTEXPORTMLRTests
    {
        // The screen as LOGIN opens it from its menu, with the type picked; the path box then holds MENUPATH.
        static IMPORTEXPORTMLR Open(string type)
        {
            LOGIN login = LoggedIn();
            Press(login, "iMPORTEXPORTMATERIALLOCATIONROUTEToolStripMenuItem");
            var f = Get<IMPORTEXPORTMLR>(login, "iMPORTEXPORTMLR");
            // The type is set before any button is pressed, since every message the tests expect
            // names the chosen type.
            Get<ComboBox>(f, "cmbIETYPE").Text = type;
            return f;
        }

        static void Click(Form f, string button, string message)
        {
            // Messages is cleared first, so the Contains check can only match a message raised by
            // this press and not one left by an earlier step.
            Messages.Clear();
            Press(f, button);
            Assert.Contains(message, Messages);
        }

        // Blank format and export into the MENUPATH folder, then `changes` alter the rows, then the exported workbook is imported.
        static void ExportThenImport(string type, string name, string file, string importMessage, params string[] changes)
        {
            var f = Open(type);
            var path = Get<TextBox>(f, "txtFILEPATH");
            Assert.Equal(@"C:\TMSSOFTWAREREPORTS\MENU\", path.Text);
            Click(f, "btnBLANKFORMAT", "Blank Format(" + name + ") created Successfully");
            // Only the freight type is named differently in the export message:
            // "Location(Freight)" expects "Data(Location(FR)) Exported successfully", while
            // "Material" expects "Data(Material) Exported successfully".
            Click(f, "btnEXPORT", "Data(" + (name == "Location(Freight)" ? "Location(FR)" : name) + ") Exported successfully");
            // The changes run after the export, so the workbook still holds the seeded values and
            // the import has to put them back.
            foreach (string sql in changes) Query(sql);
            // The path becomes the MENUPATH folder followed by the workbook name, for example the
            // folder plus ImportMaterial.xlsx.
            path.Text += file;
            Click(f, "btnIMPORT", importMessage);
        }

        /// <summary>
        /// Copies the result rows into an array so the tests can index them and use LINQ on them.
        /// </summary>
        static DataRow[] Rows(string sql) => Query(sql).Rows.Cast<DataRow>().ToArray();
        /// <summary>
        /// Goes through ToString so a value of any numeric column type compares as decimal, for
        /// example 12.5 becomes "12.5" and then 12.5m.
        /// </summary>
        static decimal Num(object v) => Convert.ToDecimal(v.ToString());

        [Fact]
        public void MaterialsComeBackFromTheirSheet()
        {
            // Both materials share the IEMAT prefix, so the like filters here and below touch only
            // this test's rows.
            Query("insert into TELRONO_PARTICULAR(Particular,PBKG,Active) values ('IEMAT1',12.5,1),('IEMAT2',50,1)");
            ExportThenImport("MATERIAL", "Material", "ImportMaterial.xlsx", "Material Import Successfully",
                "delete from TELRONO_PARTICULAR where Particular like 'IEMAT%'");
            var r = Rows("select PBKG,Active from TELRONO_PARTICULAR where Particular like 'IEMAT%' order by Particular");
            // Ordering by Particular puts IEMAT1 first, so its weight of 12.5 must come back
            // before the 50 of IEMAT2.
            Assert.Equal(new[] { 12.5m, 50m }, r.Select(x => Num(x[0])));
            Assert.All(r, x => Assert.Equal(1, Convert.ToInt32(x[1])));
        }

        [Fact]
        public void LocationsComeBackFromTheirSheet()
        {
            Query("insert into TELRONO_LOCATION(Location,DefLoc,Active) values ('IELOC1',0,1),('IELOC2',0,1)");
            ExportThenImport("LOCATION", "Location", "ImportLocation.xlsx", "Location Import Successfully",
                "delete from TELRONO_LOCATION where Location like 'IELOC%'");
            // Both deleted locations must return, and each must be active.
            Assert.Equal(2, Rows("select * from TELRONO_LOCATION where Location like 'IELOC%' and Active=1").Length);
        }

        [Fact]
        public void GroupRoutesComeBackAndKeepTheirTripRates()
        {
            // Two KMGROUP rows in group IEG: number 1 runs IEA to IEB with distance 12 and
            // unloading 5, and number 2 runs IEB to IED with distance 21, unloading 6 and TRVP
            // 110.
            Query("insert into TELRONO_ROUTE(GROUPID,GROUPNO,CENTRELOCATION,FROMLOCATION,TOLOCATION,TRVP,TRFP,TRTP,DISTANCE,UNLOADING,TYPE) values " +
                  "('IEG','1','IEC','IEA','IEB',100,200,300,12,5,'KMGROUP'),('IEG','2','IEC','IEB','IED',110,210,310,21,6,'KMGROUP')");
            // Row 1 is deleted and row 2's distance becomes 99, so the import has to add one row
            // back and overwrite the other.
            ExportThenImport("GROUP(KM)", "Group(KM)", "ImportGroupKM.xlsx", "GROUP(KM) Import Successfully",
                "delete from TELRONO_ROUTE where GROUPID='IEG' and GROUPNO='1'", "update TELRONO_ROUTE set DISTANCE=99 where GROUPID='IEG'");
            var r = Rows("select DISTANCE,UNLOADING,TRVP from TELRONO_ROUTE where GROUPID='IEG' and TYPE='KMGROUP' order by GROUPNO");
            // Ordered by GROUPNO, the distances must be 12 and 21 again, which means the 99 was
            // replaced.
            Assert.Equal(new[] { 12m, 21m }, r.Select(x => Num(x[0])));
            Assert.Equal(new[] { 5m, 6m }, r.Select(x => Num(x[1])));
            // r[1] is group number 2, whose TRVP of 110 must survive the import along with the
            // sheet's other columns.
            Assert.Equal(110m, Num(r[1][2]));
        }

        [Fact]
        public void KmRatesComeBackFromTheirSheet()
        {
            Query("insert into TELRONO_ROUTE(TRIPTYPE,DISTANCE,FAIR,TYPE) values ('IERATE',901,10,'KMRATE'),('IERATE',902,20,'KMRATE')");
            ExportThenImport("RATE(KM)", "Rate(KM)", "ImportRateKM.xlsx", "Rate(KM) Import Successfully",
                "delete from TELRONO_ROUTE where TRIPTYPE='IERATE'");
            var r = Rows("select FAIR from TELRONO_ROUTE where TRIPTYPE='IERATE' and TYPE='KMRATE' order by DISTANCE");
            Assert.Equal(new[] { 10m, 20m }, r.Select(x => Num(x[0])));
        }

        [Fact]
        public void KmDistancesComeBackFromTheirSheet()
        {
            // Two KMLOCATION rows leave IEKMA. Ordering by TOLOCATION puts IEKMB with distance 5
            // before IEKMC with distance 6.
            Query("insert into TELRONO_ROUTE(FROMLOCATION,TOLOCATION,DISTANCE,TYPE) values ('IEKMA','IEKMB',5,'KMLOCATION'),('IEKMA','IEKMC',6,'KMLOCATION')");
            ExportThenImport("LOCATION(KM)", "Location(KM)", "ImportLocationKM.xlsx", "Location(KM) Import Successfully",
                "delete from TELRONO_ROUTE where FROMLOCATION='IEKMA'");
            var r = Rows("select DISTANCE from TELRONO_ROUTE where FROMLOCATION='IEKMA' and TYPE='KMLOCATION' order by TOLOCATION");
            Assert.Equal(new[] { 5m, 6m }, r.Select(x => Num(x[0])));
        }

        [Fact]
        public void FreightRatesComeBackFromTheirSheet()
        {
            Query("insert into TELRONO_ROUTE(FROMLOCATION,TOLOCATION,FAIR,TYPE) values ('IEFRA','IEFRB',100,'FRLOCATION'),('IEFRA','IEFRC',200,'FRLOCATION')");
            // This is the one type whose export message uses "Location(FR)" instead of its own
            // name.
            ExportThenImport("LOCATION(FREIGHT)", "Location(Freight)", "ImportLocationFR.xlsx", "Location(Freight) Import Successfully",
                "delete from TELRONO_ROUTE where FROMLOCATION='IEFRA'");
            var r = Rows("select FAIR from TELRONO_ROUTE where FROMLOCATION='IEFRA' and TYPE='FRLOCATION' order by TOLOCATION");
            Assert.Equal(new[] { 100m, 200m }, r.Select(x => Num(x[0])));
        }

        [Fact]
        public void MissingWorkbookIsRefused()
        {
            var f = Open("LOCATION");
            var path = Get<TextBox>(f, "txtFILEPATH");
            // No export wrote this file, so the import has no workbook to read.
            path.Text += "IENOSUCHFILE.xlsx";
            Click(f, "btnIMPORT", "Not a Valid File or Format");
            // After New, the type is back to MATERIAL and the path is back to the bare folder,
            // even though LOCATION and a file name were set before.
            Press(f, "toolStripNew");
            Assert.Equal("MATERIAL", Get<ComboBox>(f, "cmbIETYPE").Text);
            Assert.Equal(@"C:\TMSSOFTWAREREPORTS\MENU\", path.Text);
        }
    }
}
