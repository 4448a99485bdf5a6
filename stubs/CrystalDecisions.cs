// Stand-in for the Crystal Reports runtime (CrystalDecisions.CrystalReports.Engine, .Shared,
// .ReportSource, .Windows.Forms), which has no build for this machine. Only the members the
// program calls. A ReportDocument keeps the report path, its data and its parameter values;
// PrintToPrinter writes them as plain text to standard output, which stands for the printer;
// CrystalReportViewer shows the rows in a grid beside the parameter values. The .rpt layout
// itself is not read.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace CrystalDecisions.Shared
{
    /// <summary>Named only by the cached-report classes' ToolboxBitmap attribute.</summary>
    public class ExportOptions
    {
    }

    /// <summary>The request handed to ICachedReport.GetCustomizedCacheKey.</summary>
    public class RequestContext
    {
    }
}

namespace CrystalDecisions.ReportSource
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;

    /// <summary>What the program's Cached* report wrappers implement.</summary>
    public interface ICachedReport
    {
        bool IsCacheable { get; set; }
        bool ShareDBLogonInfo { get; set; }
        TimeSpan CacheTimeOut { get; set; }
        ReportDocument CreateReport();
        string GetCustomizedCacheKey(RequestContext request);
    }

    public static class CachedReportConstants
    {
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>The printer settings of a report; only the printer name is used.</summary>
    public class PrintOptions
    {
        public string PrinterName { get; set; } = "";
    }

    /// <summary>
    /// The subreports of a report. The .rpt is not read, so a subreport exists as soon as the
    /// program addresses it by its position.
    /// </summary>
    public class Subreports
    {
        private readonly List<ReportDocument> items = new List<ReportDocument>();

        public ReportDocument this[int index]
        {
            get
            {
                while (items.Count <= index)
                    items.Add(new ReportDocument());
                return items[index];
            }
        }

        internal IEnumerable<ReportDocument> All => items;
    }

    public class ReportDocument : Component
    {
        private readonly PrintOptions printOptions = new PrintOptions();
        private readonly Subreports subreports = new Subreports();
        private readonly List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();

        private string loadedPath = "";

        /// <summary>The .rpt path given to Load.</summary>
        public virtual string FilePath => loadedPath;

        /// <summary>The rows given to SetDataSource.</summary>
        public DataTable DataSourceTable { get; private set; }

        /// <summary>The parameter values in the order they were first set.</summary>
        public IList<KeyValuePair<string, object>> ParameterValues => parameters.AsReadOnly();

        public PrintOptions PrintOptions => printOptions;

        public Subreports Subreports => subreports;

        public void Load(string filename)
        {
            loadedPath = filename ?? "";
        }

        public void SetDataSource(DataTable dataTable)
        {
            DataSourceTable = dataTable;
        }

        public void SetParameterValue(string name, object val)
        {
            int i = parameters.FindIndex(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
            if (i >= 0)
                parameters[i] = new KeyValuePair<string, object>(parameters[i].Key, val);
            else
                parameters.Add(new KeyValuePair<string, object>(name, val));
        }

        /// <summary>Prints the report as text on standard output, once per copy.</summary>
        public void PrintToPrinter(int nCopies, bool collate, int startPageN, int endPageN)
        {
            string text = ToText();
            for (int c = 0; c < Math.Max(1, nCopies); c++)
            {
                Console.Out.Write(text);
            }
            Console.Out.Flush();
        }

        /// <summary>The plain text the printer receives.</summary>
        private string ToText()
        {
            var sb = new StringBuilder();
            sb.AppendLine("=== REPORT " + FilePath + " PRINTER " + printOptions.PrinterName);
            foreach (var p in parameters)
                sb.AppendLine("PARAM " + p.Key + " = " + Convert.ToString(p.Value));
            AppendRows(sb, DataSourceTable);
            int n = 0;
            foreach (var sub in subreports.All)
            {
                sb.AppendLine("--- SUBREPORT " + n++);
                AppendRows(sb, sub.DataSourceTable);
            }
            sb.AppendLine("=== END REPORT");
            return sb.ToString();
        }

        private static void AppendRows(StringBuilder sb, DataTable table)
        {
            if (table == null)
                return;
            var names = new List<string>();
            foreach (DataColumn col in table.Columns)
                names.Add(col.ColumnName);
            sb.AppendLine("COLUMNS " + string.Join(" | ", names));
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                var cells = new List<string>();
                foreach (object v in row.ItemArray)
                    cells.Add(Convert.ToString(v));
                sb.AppendLine("ROW " + string.Join(" | ", cells));
            }
        }

        public void Close()
        {
            DataSourceTable = null;
            parameters.Clear();
        }
    }

    /// <summary>Base of the program's strongly typed report classes.</summary>
    public class ReportClass : ReportDocument
    {
        /// <summary>The name of the report's own .rpt, given by each report class.</summary>
        public virtual string ResourceName { get; set; }

        /// <summary>A report class that was not loaded from a file names its own .rpt.</summary>
        public override string FilePath => base.FilePath != "" ? base.FilePath : ResourceName ?? "";
    }
}

namespace CrystalDecisions.Windows.Forms
{
    using CrystalDecisions.CrystalReports.Engine;

    public enum ToolPanelViewType
    {
        None,
        GroupTree,
        ParameterPanel
    }

    /// <summary>
    /// Shows the rows of the ReportDocument set as ReportSource in a grid, with its parameter
    /// values in a second grid beside them.
    /// </summary>
    public class CrystalReportViewer : UserControl
    {
        private readonly Label title = new Label();
        private readonly DataGridView rowsGrid = new DataGridView();
        private readonly DataGridView paramGrid = new DataGridView();
        private object reportSource;

        public CrystalReportViewer()
        {
            title.Dock = DockStyle.Top;
            title.Height = 20;
            foreach (var g in new[] { rowsGrid, paramGrid })
            {
                g.ReadOnly = true;
                g.AllowUserToAddRows = false;
                g.AllowUserToDeleteRows = false;
                g.RowHeadersVisible = false;
            }
            rowsGrid.Dock = DockStyle.Fill;
            rowsGrid.Name = "rowsGrid";
            paramGrid.Dock = DockStyle.Right;
            paramGrid.Width = 260;
            paramGrid.Name = "paramGrid";
            paramGrid.Columns.Add("PARAMETER", "PARAMETER");
            paramGrid.Columns.Add("VALUE", "VALUE");
            paramGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Controls.Add(rowsGrid);
            Controls.Add(paramGrid);
            Controls.Add(title);
        }

        public int ActiveViewIndex { get; set; } = -1;
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowLogo { get; set; } = true;
        public bool ShowRefreshButton { get; set; } = true;
        public ToolPanelViewType ToolPanelView { get; set; } = ToolPanelViewType.GroupTree;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ReportSource
        {
            get { return reportSource; }
            set
            {
                reportSource = value;
                ShowReport(value as ReportDocument);
            }
        }

        private void ShowReport(ReportDocument rd)
        {
            rowsGrid.DataSource = null;
            paramGrid.Rows.Clear();
            title.Text = "";
            if (rd == null)
                return;
            // The program's paths are Windows paths, so both separators end a folder name.
            title.Text = rd.FilePath.Substring(rd.FilePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            rowsGrid.DataSource = rd.DataSourceTable;
            foreach (var p in rd.ParameterValues)
                paramGrid.Rows.Add(p.Key, Convert.ToString(p.Value));
        }
    }
}
