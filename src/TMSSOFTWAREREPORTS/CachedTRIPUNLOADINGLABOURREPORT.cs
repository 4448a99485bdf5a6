/*
 * Lets the Crystal Reports engine cache the TRIPUNLOADINGLABOURREPORT document through the
 * ICachedReport contract. Each property returns a constant and ignores assignment, while
 * CreateReport produces a new report instance whenever the engine asks for one.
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
    public class CachedTRIPUNLOADINGLABOURREPORT : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport
    {
        public CachedTRIPUNLOADINGLABOURREPORT()
        {
        }
        
        /// <summary>
        /// Constant true, so the report is eligible for caching. The setter is empty, and the
        /// attributes hide the property from designers and their serializer.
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
        /// Constant false, so database logon information is not shared across cached reports.
        /// Assignments are dropped.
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
        /// Uses the library's default timeout for cached entries, and setting it changes nothing.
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
        /// Builds a new document per call, passing along this component's Site so the report gets
        /// the same hosting services.
        /// </summary>
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
        {
            return new TRIPUNLOADINGLABOURREPORT() {Site = this.Site};
        }
        
        /// <summary>
        /// The request is never inspected, and the method always returns null, so no
        /// request-specific key is produced.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;
            return key;
        }
    }
}
