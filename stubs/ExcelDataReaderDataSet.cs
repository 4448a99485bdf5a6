// Stand-in for the ExcelDataReader.DataSet package (not served here): the AsDataSet()
// extension over ExcelDataReader's IExcelDataReader, with the configuration the program sets.
// Every sheet becomes a DataTable named as the sheet; a blank cell becomes DBNull.
using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelDataReader
{
    public class ExcelDataSetConfiguration
    {
        /// <summary>Gives the settings for each sheet; null means the defaults.</summary>
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
    }

    public class ExcelDataTableConfiguration
    {
        /// <summary>When true the sheet's first row gives the column names and is not a data row.</summary>
        public bool UseHeaderRow { get; set; }
    }

    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader self, ExcelDataSetConfiguration configuration = null)
        {
            var ds = new DataSet();
            self.Reset();
            do
            {
                ExcelDataTableConfiguration tableConf = configuration?.ConfigureDataTable?.Invoke(self) ?? new ExcelDataTableConfiguration();
                ds.Tables.Add(ReadSheet(self, tableConf));
            }
            while (self.NextResult());
            return ds;
        }

        private static DataTable ReadSheet(IExcelDataReader reader, ExcelDataTableConfiguration conf)
        {
            var table = new DataTable(reader.Name);
            var rows = new List<object[]>();
            int width = 0;
            bool header = conf.UseHeaderRow;
            string[] names = new string[0];
            while (reader.Read())
            {
                var values = new object[reader.FieldCount];
                for (int i = 0; i < values.Length; i++)
                    values[i] = reader.GetValue(i);
                if (header)
                {
                    names = Array.ConvertAll(values, v => Convert.ToString(v)?.Trim() ?? "");
                    header = false;
                    continue;
                }
                rows.Add(values);
                width = Math.Max(width, values.Length);
            }
            width = Math.Max(width, names.Length);
            for (int i = 0; i < width; i++)
            {
                string name = i < names.Length && names[i] != "" ? names[i] : "Column" + i;
                string unique = name;
                for (int n = 1; table.Columns.Contains(unique); n++)
                    unique = name + "_" + n;
                table.Columns.Add(unique, typeof(object));
            }
            foreach (object[] values in rows)
            {
                DataRow row = table.NewRow();
                for (int i = 0; i < values.Length; i++)
                    row[i] = values[i] ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
