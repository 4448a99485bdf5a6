/*
 * Serves the VEHICLEFITNESSREPORT document to the Crystal Reports engine as a cacheable report.
 * All three properties are fixed and discard assignments, and CreateReport is where each document
 * instance comes from.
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
    public class CachedVEHICLEFITNESSREPORT : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport
    {
        public CachedVEHICLEFITNESSREPORT()
        {
        }
        
        /// <summary>
        /// Always reports true, so the engine may cache output. The empty setter ignores writes,
        /// and the attributes keep the property out of the property grid and out of generated
        /// designer code.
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
        /// Always false, so logon information is not shared with other cached reports.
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
        /// The timeout comes from the library's default constant, and assigning a value has no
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
        /// Each call returns a new document with this component's Site attached, so the report
        /// shares the wrapper's container services.
        /// </summary>
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
        {
            return new VEHICLEFITNESSREPORT() {Site = this.Site};
        }
        
        /// <summary>
        /// The request is not examined, and null comes back for every request, so no custom key is
        /// built.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;
            return key;
        }
    }
}
