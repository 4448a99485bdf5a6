/*
 * Gives Crystal Reports' ICachedReport caching a factory for DAYBOOKREPORT. It reports itself as
 * cacheable, does not share database logon info, and uses the timeout held in
 * CachedReportConstants. Assignments to these properties are ignored. Each CreateReport call
 * produces a separate report object on this component's site.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using CrystalDecisions.ReportSource;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace TRANSPORTMANAGEMENTSOFTWARE.TMSSOFTWAREREPORTS
{
    [ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedDAYBOOKREPORT : Component, ICachedReport
    {
        public CachedDAYBOOKREPORT()
        {
        }

        [
            Browsable(false),
            DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)
        ]
        public virtual bool IsCacheable
        {
            get{ return true; }
            // The assigned value is dropped here, so IsCacheable keeps reading true after any
            // assignment.
            set{  }
        }
        [
            Browsable(false),
            DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)
        ]
        public virtual bool ShareDBLogonInfo
        {
            get{ return false; }
            set {  }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)
        ]
        public virtual System.TimeSpan CacheTimeOut
        {
            get{ return CachedReportConstants.DEFAULT_TIMEOUT; }
            set {  }
        }

        public virtual ReportDocument CreateReport()
        {
            // A new report object is made on every call rather than reused. Copying Site puts it
            // in the same container as this wrapper component.
            DAYBOOKREPORT rptObj = new DAYBOOKREPORT();
            rptObj.Site = this.Site;
            return rptObj;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;

            return key;
        }
    }
}
