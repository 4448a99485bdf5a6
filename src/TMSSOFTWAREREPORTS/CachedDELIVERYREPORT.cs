/*
 * Gives Crystal Reports' ICachedReport caching a factory for DELIVERYREPORT. The cache behaviour
 * is fixed by getter bodies whose setters ignore input: cacheable, no shared logon info, and the
 * shared default timeout. A fresh report is built in CreateReport and given this component's site
 * before it is returned.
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
    public class CachedDELIVERYREPORT : Component, ICachedReport
    {
        public CachedDELIVERYREPORT()
        {
        }

        [
            Browsable(false),
            DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)
        ]
        public virtual bool IsCacheable
        {
            get{ return true; }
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
            // The timeout is read from the shared constant, so changing
            // CachedReportConstants.DEFAULT_TIMEOUT changes this timeout too. The empty setter
            // cannot override it.
            get{ return CachedReportConstants.DEFAULT_TIMEOUT; }
            set {  }
        }

        public virtual ReportDocument CreateReport()
        {
            // Each call creates its own report instance. Assigning Site keeps the new report in
            // the same container as this component.
            DELIVERYREPORT rptObj = new DELIVERYREPORT();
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
