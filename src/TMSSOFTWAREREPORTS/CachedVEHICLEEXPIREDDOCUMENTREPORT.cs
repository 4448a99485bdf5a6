/*
 * Provides the VEHICLEEXPIREDDOCUMENTREPORT document to the Crystal Reports engine as a cached
 * report. Its cache settings are hard-coded, writes to them are ignored, and CreateReport supplies
 * a new document each time one is needed.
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
    public class CachedVEHICLEEXPIREDDOCUMENTREPORT : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport
    {
        public CachedVEHICLEEXPIREDDOCUMENTREPORT()
        {
        }
        
        /// <summary>
        /// Returns true in every case, so cached output is allowed. Values written to it are thrown
        /// away, and the attributes hide it from the property grid and from designer serialization.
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
        /// Returns false, so logon details stay separate from other cached reports. Writes are
        /// ignored.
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
        /// Reports the library's default cache timeout, and the setter leaves it unchanged.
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
        /// Creates a new document on each call and copies this component's Site onto it, so both
        /// see the same container.
        /// </summary>
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
        {
            return new VEHICLEEXPIREDDOCUMENTREPORT() {Site = this.Site};
        }
        
        /// <summary>
        /// Ignores the request and returns null every time, so no custom cache key is given.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;
            return key;
        }
    }
}
