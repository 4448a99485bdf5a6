/*
 * Gives Crystal Reports' ICachedReport caching a factory for the CDOUTSTANDINGREPORT report. The
 * cache settings are fixed: cacheable is true, logon sharing is false, and the timeout comes from
 * CachedReportConstants. Every setter discards its value. CreateReport builds a new report and
 * places it on this component's site.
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
    public class CachedCDOUTSTANDINGREPORT : Component, ICachedReport
    {
        public CachedCDOUTSTANDINGREPORT()
        {
        }

        /// <summary>
        /// These attributes hide the property from the property grid and from designer-generated
        /// code, so nothing stores a value that the empty setter would throw away anyway.
        /// </summary>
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
            get{ return CachedReportConstants.DEFAULT_TIMEOUT; }
            set {  }
        }

        public virtual ReportDocument CreateReport()
        {
            CDOUTSTANDINGREPORT rptObj = new CDOUTSTANDINGREPORT();
            rptObj.Site = this.Site;
            return rptObj;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // The key is always null, so no key built from the request's contents is supplied,
            // whatever the request holds.
            string key = null;

            return key;
        }
    }
}
