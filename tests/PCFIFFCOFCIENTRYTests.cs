/*
 * Tests of the PCF/IFFCO/FCI trip entry screen save, find, modify and delete a trip, and check
 * that a trip without a party is refused. SaveTrip fills a trip of 400 bags at 50 kg with a load
 * rate of 2. The asserts bear out how the derived values are worked out: weight is bags times bag
 * kg divided by 1000 (400×50/1000 = 20), and the loading amount is bags times rate (400×2 = 800).
 * Find opens the search screen for a challan. Double-clicking its first row loads that trip back
 * into the entry screen in modify mode, and save and delete then act on it.
 */
using System;
using System.Windows.Forms;
using Xunit;
using static TRANSPORTMANAGEMENTSOFTWARE.TESTS.TestSupport;

namespace TRANSPORTMANAGEMENTSOFTWARE.TESTS
{
    public class PCFIFFCOFCIENTRYTests
    {
        static PCFIFFCOFCIENTRY Open(LOGIN login)
        {
            // The menu item name is used exactly as it is spelled on LOGIN.
            Press(login, "pCFIFFOCFICENTRYToolStripMenuItem");
            return OpenForm<PCFIFFCOFCIENTRY>();
        }

        static T C<T>(Form f, string name) => Get<T>(f, name);

        // A trip with every field the bill screens' challan look-ups read, saved as new.
        static void SaveTrip(PCFIFFCOFCIENTRY pcf, string challan)
        {
            C<TextBox>(pcf, "txtPARTYID").Text = "L-PCF";
            C<TextBox>(pcf, "txtPARTYNAME").Text = "PCF TEST PARTY";
            C<TextBox>(pcf, "txtVEHICLENO").Text = "PCF-VEH-01";
            C<TextBox>(pcf, "txtVEHICLETYPE").Text = "PVT";
            C<TextBox>(pcf, "txtFROMLOCATION").Text = "PCF RACK";
            C<TextBox>(pcf, "txtTOLOCATION").Text = "PCF GODOWN";
            C<TextBox>(pcf, "txtMATERIAL").Text = "UREA";
            C<TextBox>(pcf, "txtBAGKG").Text = "50";
            C<TextBox>(pcf, "txtGRNO").Text = challan;
            C<TextBox>(pcf, "txtBAGS").Text = "400";
            C<TextBox>(pcf, "txtLOADRATE").Text = "2";
            Press(pcf, "btnSAVE");
        }

        /// <summary>
        /// Counts the trips with this challan whose TH_THStatus is 'C', which is what a delete must
        /// bring down to 0.
        /// </summary>
        static int Trips(string challan) =>
            Query("select TH_ID from PCSNP_TRIPHISTORY where TH_ChallanNo=@c and TH_THStatus='C'", "@c", challan).Rows.Count;

        static FINDPCFIFFCOFCIENTRY Find(PCFIFFCOFCIENTRY pcf, string challan)
        {
            Press(pcf, "pbFINDENTRY");
            var find = OpenForm<FINDPCFIFFCOFCIENTRY>();
            C<TextBox>(find, "txtSEARCH").Text = challan;
            return find;
        }

        [Fact]
        public void SavedTripIsTheChallanABillScreenFinds()
        {
            LOGIN login = LoggedIn();
            PCFIFFCOFCIENTRY pcf = Open(login);
            // The screen's default entry and trip types are read before saving, so the rack bill
            // screen can be set to the same values for its challan look-up.
            string entrytype = C<ComboBox>(pcf, "cmbENTRYTYPE").Text, triptype = C<ComboBox>(pcf, "cmbTYPE").Text;
            SaveTrip(pcf, "PCFCH1");
            Assert.Contains("ENTRY SAVED SUCCESSFULLY", Messages);

            Press(login, "gENERATEBILLRACKToolStripMenuItem");
            var rack = OpenForm<GENERATEBILLRACK>();
            C<TextBox>(rack, "txtONEINVOICENO").Text = "PCF-1";
            C<ComboBox>(rack, "cmbONEENTRYTYPE").Text = entrytype;
            C<ComboBox>(rack, "cmbONETRIPTYPE").Text = triptype;
            C<ComboBox>(rack, "cmbONETYPE").Text = "TRIP";
            C<TextBox>(rack, "txtONECHALLANNO").Text = "PCFCH1";
            // Raising Leave on the challan box runs the look-up, which fills the vehicle, route,
            // material, bags and weight fields from the saved trip.
            Raise(Get<Control>(rack, "txtONECHALLANNO"), "Leave", EventArgs.Empty);
            Assert.Equal("PCF-VEH-01", C<TextBox>(rack, "txtONEVEHICLENO").Text);
            Assert.Equal("PVT", C<TextBox>(rack, "txtONEVEHICLETYPE").Text);
            Assert.Equal("PCF RACK", C<TextBox>(rack, "txtONEFROMLOCATION").Text);
            Assert.Equal("PCF GODOWN", C<TextBox>(rack, "txtONETOLOCATION").Text);
            Assert.Equal("UREA", C<TextBox>(rack, "txtONEMATERIAL").Text);
            Assert.Equal("400", C<TextBox>(rack, "txtONEBAGS").Text);
            // 400 bags × 50 kg / 1000 gives a weight of 20.
            Assert.Equal(20m, Convert.ToDecimal(C<TextBox>(rack, "txtONEWEIGHT").Text));
        }

        [Fact]
        public void FoundTripIsLoadedChangedAndSavedAgain()
        {
            PCFIFFCOFCIENTRY pcf = Open(LoggedIn());
            SaveTrip(pcf, "PCFCH2");
            var find = Find(pcf, "PCFCH2");
            // Each test uses its own challan, so exactly one row is found.
            Assert.Equal(1, C<DataGridView>(find, "dgvENTRY").Rows.Count);
            // Double-clicking row 0 loads the trip and switches the screen to rbtnMODIFY.
            Raise(Get<DataGridView>(find, "dgvENTRY"), "CellDoubleClick", new DataGridViewCellEventArgs(0, 0));
            Assert.True(C<RadioButton>(pcf, "rbtnMODIFY").Checked);
            Assert.Equal("PCF-VEH-01", C<TextBox>(pcf, "txtVEHICLENO").Text);
            // 400 bags × rate 2 gives 800, shown with two decimals.
            Assert.Equal("800.00", C<TextBox>(pcf, "txtLOADAMOUNT").Text);
            C<TextBox>(pcf, "txtBAGS").Text = "300";
            Press(pcf, "btnSAVE");
            Assert.Contains("ENTRY UPDATED SUCCESSFULLY", Messages);
            var row = Query("select TH_BAG,TH_Weight,TH_LoadingAmount from PCSNP_TRIPHISTORY where TH_ChallanNo='PCFCH2'");
            // The save in modify mode updates the row, so the challan still has a single row. It
            // now holds 300 bags, a weight of 15 (300×50/1000) and a loading amount of 600
            // (300×2).
            Assert.Equal(1, row.Rows.Count);
            Assert.Equal(300m, Convert.ToDecimal(row.Rows[0]["TH_BAG"]));
            Assert.Equal(15m, Convert.ToDecimal(row.Rows[0]["TH_Weight"]));
            Assert.Equal(600m, Convert.ToDecimal(row.Rows[0]["TH_LoadingAmount"]));
        }

        [Fact]
        public void DeletedTripIsGoneFromTheList()
        {
            PCFIFFCOFCIENTRY pcf = Open(LoggedIn());
            SaveTrip(pcf, "PCFCH3");
            var find = Find(pcf, "PCFCH3");
            Raise(Get<DataGridView>(find, "dgvENTRY"), "CellDoubleClick", new DataGridViewCellEventArgs(0, 0));
            // The answer is set before Delete, so the confirmation it asks for returns Yes.
            Answer = DialogResult.Yes;
            Press(pcf, "btnDELETE");
            Assert.Contains("ENTRY DELETED SUCCESSFULLY", Messages);
            Assert.Equal(0, Trips("PCFCH3"));
            // A fresh search for the deleted challan finds no rows, and the search screen is
            // closed afterwards.
            find = Find(pcf, "PCFCH3");
            Assert.Equal(0, C<DataGridView>(find, "dgvENTRY").Rows.Count);
            find.Close();
        }

        [Fact]
        public void EmptyRequiredFieldIsRefused()
        {
            PCFIFFCOFCIENTRY pcf = Open(LoggedIn());
            // Only the challan and vehicle are filled, so the party check refuses the save and no
            // trip is written.
            C<TextBox>(pcf, "txtGRNO").Text = "PCFCH4";
            C<TextBox>(pcf, "txtVEHICLENO").Text = "PCF-VEH-04";
            Press(pcf, "btnSAVE");
            Assert.Contains("PARTY SHOULD NOT EMPTY", Messages);
            Assert.Equal(0, Trips("PCFCH4"));
        }
    }
}
