// Stand-in for the ACE OLE DB provider's Excel driver (a Windows driver): the System.Data.OleDb
// classes the program calls, for a connection string whose Data Source names an .xlsx or .xls
// workbook. "select * from [SHEET$]" reads that sheet with ExcelDataReader, the first row giving
// the column names as the provider does when no HDR setting is given. Compiled into the
// program, where these source types win over System.Data's (CS0436 is suppressed).
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        private string dataSource = "";
        private bool open;

        public OleDbConnection() { }

        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString
        {
            set
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = value };
                dataSource = builder.TryGetValue("Data Source", out object ds) ? Convert.ToString(ds) : "";
            }
        }

        public void Open()
        {
            if (!File.Exists(dataSource))
                throw new InvalidOperationException("The workbook '" + dataSource + "' cannot be opened: no such file.");
            open = true;
        }

        public void Close()
        {
            open = false;
        }

        /// <summary>Reads the named sheet of the workbook, first row as column names.</summary>
        internal DataTable ReadSheet(string sheet)
        {
            if (!open)
                throw new InvalidOperationException("ExecuteReader requires an open connection.");
            DataSet ds;
            using (var stream = File.Open(dataSource, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                ds = reader.AsDataSet(new ExcelDataSetConfiguration
                {
                    ConfigureDataTable = _ => new ExcelDataTableConfiguration { UseHeaderRow = true }
                });
            }
            DataTable table = ds.Tables[sheet];
            if (table == null)
                throw new InvalidOperationException("The workbook has no sheet named '" + sheet + "'.");
            return table;
        }
    }

    public class OleDbCommand
    {
        private static readonly Regex SheetQuery = new Regex(@"^\s*select\s+\*\s+from\s+\[(.+)\$\]\s*$", RegexOptions.IgnoreCase);
        private readonly string commandText;
        private readonly OleDbConnection connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            commandText = cmdText;
            this.connection = connection;
        }

        public OleDbDataReader ExecuteReader()
        {
            Match m = SheetQuery.Match(commandText ?? "");
            if (!m.Success)
                throw new InvalidOperationException("Only 'select * from [SHEET$]' is supported: " + commandText);
            return new OleDbDataReader(connection.ReadSheet(m.Groups[1].Value));
        }
    }

    public class OleDbDataReader
    {
        private readonly DataTable table;
        private int row = -1;

        internal OleDbDataReader(DataTable table)
        {
            this.table = table;
        }

        public bool Read()
        {
            if (row < table.Rows.Count)
                row++;
            return row < table.Rows.Count;
        }

        public object this[int ordinal] => table.Rows[row][ordinal];
    }
}
