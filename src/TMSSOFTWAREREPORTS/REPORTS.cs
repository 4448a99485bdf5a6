/*
 * Defines thirteen report types on the Crystal Reports ReportClass base, each fixing the .rpt file
 * name that its ResourceName gives. ReportClass.FilePath falls back to that name when Load has set
 * no path. As a result, the printed report header and the viewer title show this name for a report
 * created but never loaded.
 */
using CrystalDecisions.CrystalReports.Engine;

namespace TRANSPORTMANAGEMENTSOFTWARE.TMSSOFTWAREREPORTS
{
    // The strongly typed reports that the Cached* classes hand out: each names its .rpt.
    public class BILTYFOURINFOREPORT : ReportClass
    {
        /// <summary>
        /// The empty setter discards any assignment, so reading ResourceName always gives this
        /// fixed name, whatever a caller or designer code sets.
        /// </summary>
        public override string ResourceName { get { return "BILTYFOURINFOREPORT.rpt"; } set { } }
    }

    public class BILTYINFOREPORT : ReportClass
    {
        public override string ResourceName { get { return "BILTYINFOREPORT.rpt"; } set { } }
    }

    public class BILTYPRINTONLY : ReportClass
    {
        public override string ResourceName { get { return "BILTYPRINTONLY.rpt"; } set { } }
    }

    public class CDOUTSTANDINGREPORT : ReportClass
    {
        public override string ResourceName { get { return "CDOUTSTANDINGREPORT.rpt"; } set { } }
    }

    public class DAYBOOKREPORT : ReportClass
    {
        public override string ResourceName { get { return "DAYBOOKREPORT.rpt"; } set { } }
    }

    public class DELIVERYRECEIPTREPORT : ReportClass
    {
        public override string ResourceName { get { return "DELIVERYRECEIPTREPORT.rpt"; } set { } }
    }

    public class DELIVERYREPORT : ReportClass
    {
        public override string ResourceName { get { return "DELIVERYREPORT.rpt"; } set { } }
    }

    public class EMPLOYEEINFOREPORT : ReportClass
    {
        public override string ResourceName { get { return "EMPLOYEEINFOREPORT.rpt"; } set { } }
    }

    public class EMPLOYEESALARYVOUCHERSLIPREPORT : ReportClass
    {
        public override string ResourceName { get { return "EMPLOYEESALARYVOUCHERSLIPREPORT.rpt"; } set { } }
    }

    public class ISSUEPURCHASEPARTYDETAILEDREPORT : ReportClass
    {
        public override string ResourceName { get { return "ISSUEPURCHASEPARTYDETAILEDREPORT.rpt"; } set { } }
    }

    public class TRIPUNLOADINGLABOURREPORT : ReportClass
    {
        public override string ResourceName { get { return "TRIPUNLOADINGLABOURREPORT.rpt"; } set { } }
    }

    public class VEHICLEEXPIREDDOCUMENTREPORT : ReportClass
    {
        public override string ResourceName { get { return "VEHICLEEXPIREDDOCUMENTREPORT.rpt"; } set { } }
    }

    public class VEHICLEFITNESSREPORT : ReportClass
    {
        /// <summary>
        /// As in every class here, a path given to Load takes precedence over this name in
        /// FilePath, and so in the viewer's title.
        /// </summary>
        public override string ResourceName { get { return "VEHICLEFITNESSREPORT.rpt"; } set { } }
    }
}
