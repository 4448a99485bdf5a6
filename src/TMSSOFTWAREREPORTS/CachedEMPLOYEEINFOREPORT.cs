/*
 * Wraps the EMPLOYEEINFOREPORT document as a Crystal Reports cached report source. Its cache
 * settings are fixed in the getters, every setter ignores its value, and CreateReport is the only
 * place a document is built.
 */
namespace TRANSPORTMANAGEMENTSOFTWARE.TMSSOFTWAREREPORTS
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using CrystalDecisions;
    using CrystalDecisions.Shared;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.CrystalReports.Engine;
    
    
    [ToolboxBitmapAttribute(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedEMPLOYEEINFOREPORT : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport
    {
        public CachedEMPLOYEEINFOREPORT()
        {
        }
        
        /// <summary>
        /// Fixed at true, which lets the engine cache this report. Assignments are discarded, and
        /// the attributes keep the property out of the property grid and out of designer code.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BrowsableAttribute(false)]
        public virtual bool IsCacheable
        {
            get
            {
                return true;
            }
            set
            {
                ;
            }
        }
        
        /// <summary>
        /// Fixed at false, so logon details are kept apart from other cached reports. Writes do
        /// nothing.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BrowsableAttribute(false)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                return false;
            }
            set
            {
                ;
            }
        }
        
        /// <summary>
        /// Returns the library's default cache timeout, and any assigned value is ignored.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BrowsableAttribute(false)]
        public virtual System.TimeSpan CacheTimeOut
        {
            get
            {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
                ;
            }
        }
        
        /// <summary>
        /// A fresh document is created on every call and given this component's Site, so it shares
        /// the wrapper's container services.
        /// </summary>
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
        {
            return new EMPLOYEEINFOREPORT() {Site = this.Site};
        }
        
        /// <summary>
        /// The request argument is unused. Null is returned in every case, so no customized key is
        /// supplied.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;
            return key;
        }
    }
}
