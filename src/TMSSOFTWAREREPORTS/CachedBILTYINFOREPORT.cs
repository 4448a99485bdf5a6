/*
 * Exposes the BILTYINFOREPORT document to the Crystal Reports engine as a cacheable report source.
 * Every property returns a fixed value and discards writes, and CreateReport builds the actual
 * document.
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
    public class CachedBILTYINFOREPORT : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport
    {
        public CachedBILTYINFOREPORT()
        {
        }
        
        /// <summary>
        /// Always true, so output may be cached. The empty setter drops assignments, and the
        /// attributes hide the property from the property grid and from designer serialization.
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
        /// Always false, so database logon details are not shared with other cached reports.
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
        /// The cache lifetime comes from the library's default constant, and setting it has no
        /// effect.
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
        /// Each call builds a new document that carries this component's Site, so the report sees
        /// the same container services as this wrapper.
        /// </summary>
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
        {
            return new BILTYINFOREPORT() {Site = this.Site};
        }
        
        /// <summary>
        /// The request is never read, and the result is always null, so no request gets a custom
        /// key.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;
            return key;
        }
    }
}
