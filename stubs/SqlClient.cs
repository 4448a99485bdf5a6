// Stand-in for the SQL Server client library (System.Data.SqlClient), as no SQL Server runs here.
// Only the classes and members the program calls. Each call is handed to MySqlConnector and a
// MariaDB server that runs with sql_mode=MSSQL ([brackets]) and lower_case_table_names=1.
// The given SQL text is passed on with only what MariaDB lacks rewritten: ISNULL(a,b),
// CONVERT(type, x), CAST(x AS INT) (SQL Server truncates, MariaDB rounds), CAST(x AS VARCHAR)
// without a length (30 characters), + where one side is a string literal (CONCAT), and an
// aggregate of the same aggregates of a derived table (which could not see the outer query).
// LEN, STR and PATINDEX are installed as stored functions on the first Open of each database.
// Stored procedures go to MySqlConnector's own call. A server or connection error arrives as SqlException.
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.SqlClient
{
    public class SqlException : DbException
    {
        internal SqlException(MySqlException e) : base(e.Message, e) { Number = e.Number; }

        public int Number { get; }
    }

    public class SqlConnection : IDisposable
    {
        // Databases (by connection string) where LEN, STR and PATINDEX are known to be installed.
        static readonly HashSet<string> prepared = new HashSet<string>();

        // SQL Server's meaning for the forms the program uses: LEN(text), STR(number, length, decimals),
        // PATINDEX('%pattern%', text) with [set] and [^set] in the pattern.
        static readonly string[] functions =
        {
            @"CREATE FUNCTION IF NOT EXISTS LEN(s LONGTEXT) RETURNS BIGINT DETERMINISTIC
RETURN CHAR_LENGTH(RTRIM(s))",
            @"CREATE FUNCTION IF NOT EXISTS STR(f DECIMAL(65,30), l INT, d INT) RETURNS VARCHAR(8000) DETERMINISTIC
BEGIN
  DECLARE s VARCHAR(8000);
  IF f IS NULL OR l IS NULL OR d IS NULL THEN RETURN NULL; END IF;
  SET s = REPLACE(FORMAT(f, d), ',', '');
  WHILE CHAR_LENGTH(s) > l AND d > 0 DO
    SET d = d - 1;
    SET s = REPLACE(FORMAT(f, d), ',', '');
  END WHILE;
  IF CHAR_LENGTH(s) > l THEN RETURN REPEAT('*', l); END IF;
  RETURN LPAD(s, l, ' ');
END",
            @"CREATE FUNCTION IF NOT EXISTS PATINDEX(p VARCHAR(4000), s LONGTEXT) RETURNS BIGINT DETERMINISTIC
BEGIN
  DECLARE r VARCHAR(16000) DEFAULT '(?s)';
  DECLARE i INT DEFAULT 1;
  DECLARE n INT DEFAULT CHAR_LENGTH(p);
  DECLARE c VARCHAR(1);
  DECLARE inset INT DEFAULT 0;
  IF p IS NULL OR s IS NULL THEN RETURN NULL; END IF;
  IF LEFT(p, 1) = '%' THEN SET i = 2; ELSE SET r = CONCAT(r, '^'); END IF;
  IF RIGHT(p, 1) = '%' THEN SET n = n - 1; END IF;
  WHILE i <= n DO
    SET c = SUBSTRING(p, i, 1);
    IF inset = 1 THEN
      SET r = CONCAT(r, IF(c = '\\', '\\\\', c));
      IF c = ']' THEN SET inset = 0; END IF;
    ELSEIF c = '[' THEN SET r = CONCAT(r, c); SET inset = 1;
    ELSEIF c = '%' THEN SET r = CONCAT(r, '.*');
    ELSEIF c = '_' THEN SET r = CONCAT(r, '.');
    ELSEIF LOCATE(c, '\\.^$|()*+?{}') > 0 THEN SET r = CONCAT(r, '\\', c);
    ELSE SET r = CONCAT(r, c);
    END IF;
    SET i = i + 1;
  END WHILE;
  IF RIGHT(p, 1) <> '%' THEN SET r = CONCAT(r, '$'); END IF;
  RETURN REGEXP_INSTR(s, r);
END",
        };

        string connectionString = "";

        public SqlConnection() { }

        public SqlConnection(string connectionString) { ConnectionString = connectionString; }

        internal MySqlConnection Inner { get; } = new MySqlConnection();

        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value ?? "";
                // SQL Server's keys (Data Source, Initial Catalog, User ID, Connect Timeout) are read as they are.
                var b = new MySqlConnectionStringBuilder(connectionString)
                {
                    ConvertZeroDateTime = true,
                    UseAffectedRows = false,          // rows matched, as SQL Server counts them
                    GuidFormat = MySqlGuidFormat.None, // CHAR(36) columns stay text
                    SslMode = MySqlSslMode.None,
                };
                Inner.ConnectionString = b.ConnectionString;
            }
        }

        public void Open()
        {
            try
            {
                Inner.Open();
                bool known;
                lock (prepared) known = prepared.Contains(connectionString);
                if (known) return;
                foreach (string f in functions)
                    using (var c = new MySqlCommand(f, Inner)) c.ExecuteNonQuery();
                lock (prepared) prepared.Add(connectionString);
            }
            catch (MySqlException e) { throw new SqlException(e); }
        }

        public void Close() { Inner.Close(); }

        public SqlTransaction BeginTransaction()
        {
            try { return new SqlTransaction(Inner.BeginTransaction()); }
            catch (MySqlException e) { throw new SqlException(e); }
        }

        public void Dispose() { Inner.Dispose(); }
    }

    // A transaction on an open connection; closing the connection before Commit rolls it back.
    public class SqlTransaction
    {
        internal SqlTransaction(MySqlTransaction inner) { Inner = inner; }

        internal MySqlTransaction Inner { get; }

        public void Commit()
        {
            try { Inner.Commit(); }
            catch (MySqlException e) { throw new SqlException(e); }
        }
    }

    public class SqlParameter
    {
        internal SqlParameter(string name, object value) { ParameterName = name; Value = value; }

        internal string ParameterName { get; }
        public object Value { get; set; }
        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        internal SqlDbType? Type { get; set; }
        internal int Size { get; set; }

        internal MySqlParameter ToMySql()
        {
            var p = new MySqlParameter(ParameterName, Value) { Direction = Direction, Size = Size };
            if (Type == SqlDbType.VarChar)
                p.MySqlDbType = MySqlDbType.VarChar;
            return p;
        }

        // An output value comes back cut to the parameter's size, as SQL Server returns it.
        internal void Returned(object value)
        {
            var s = value as string;
            Value = s != null && Size > 0 && s.Length > Size ? s.Substring(0, Size) : value ?? DBNull.Value;
        }
    }

    public class SqlParameterCollection
    {
        internal readonly List<SqlParameter> Items = new List<SqlParameter>();

        public SqlParameter this[string parameterName]
        {
            get
            {
                SqlParameter p = Find(parameterName);
                if (p == null)
                    throw new IndexOutOfRangeException("An SqlParameter with ParameterName '" + parameterName + "' is not contained by this SqlParameterCollection.");
                return p;
            }
        }

        public SqlParameter AddWithValue(string parameterName, object value)
        {
            var p = new SqlParameter(parameterName, value);
            Items.Add(p);
            return p;
        }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType, int size)
        {
            var p = new SqlParameter(parameterName, null) { Type = sqlDbType, Size = size };
            Items.Add(p);
            return p;
        }

        internal SqlParameter Find(string name)
        {
            return Items.Find(p => string.Equals(p.ParameterName.TrimStart('@'), name.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
        }
    }

    public class SqlCommand : IDisposable
    {
        public SqlCommand(string cmdText, SqlConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction) : this(cmdText, connection)
        {
            Transaction = transaction;
        }

        public string CommandText { get; set; }
        public SqlConnection Connection { get; set; }
        public CommandType CommandType { get; set; } = CommandType.Text;
        public SqlTransaction Transaction { get; set; }
        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        public int ExecuteNonQuery() { return Run(c => c.ExecuteNonQuery()); }

        public SqlDataReader ExecuteReader() { return Run(c => new SqlDataReader(c.ExecuteReader())); }

        public object ExecuteScalar() { return Run(c => c.ExecuteScalar()); }

        public void Dispose() { }

        // Runs the command on the MariaDB connection and hands output values back to the parameters.
        internal T Run<T>(Func<MySqlCommand, T> action)
        {
            try
            {
                var c = new MySqlCommand { Connection = Connection?.Inner, Transaction = Transaction?.Inner };
                var sent = new List<KeyValuePair<SqlParameter, MySqlParameter>>();
                foreach (SqlParameter p in Parameters.Items)
                {
                    MySqlParameter m = p.ToMySql();
                    c.Parameters.Add(m);
                    sent.Add(new KeyValuePair<SqlParameter, MySqlParameter>(p, m));
                }
                if (CommandType == CommandType.StoredProcedure)
                {
                    c.CommandType = CommandType.StoredProcedure;
                    c.CommandText = CommandText;
                    // A procedure parameter the caller leaves out gets NULL, as SQL Server's "= NULL" defaults give.
                    foreach (string name in ProcedureParameters(c.Connection, CommandText))
                        if (Parameters.Find(name) == null)
                            c.Parameters.AddWithValue("@" + name, DBNull.Value);
                }
                else
                {
                    c.CommandText = SqlText.Rewrite(CommandText);
                }
                T result = action(c);
                foreach (var s in sent)
                    if (s.Key.Direction != ParameterDirection.Input)
                        s.Key.Returned(s.Value.Value);
                return result;
            }
            catch (MySqlException e) { throw new SqlException(e); }
        }

        static List<string> ProcedureParameters(MySqlConnection connection, string procedure)
        {
            var names = new List<string>();
            using (var q = new MySqlCommand("SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' AND PARAMETER_NAME IS NOT NULL", connection))
            {
                q.Parameters.AddWithValue("@name", procedure);
                using (MySqlDataReader r = q.ExecuteReader())
                    while (r.Read()) names.Add(r.GetString(0));
            }
            return names;
        }
    }

    public class SqlDataReader : IDisposable
    {
        readonly MySqlDataReader reader;

        internal SqlDataReader(MySqlDataReader reader) { this.reader = reader; }

        public bool HasRows { get { return reader.HasRows; } }

        public object this[string name] { get { return reader[name]; } }

        public bool Read()
        {
            try { return reader.Read(); }
            catch (MySqlException e) { throw new SqlException(e); }
        }

        public void Close() { reader.Dispose(); }

        public void Dispose() { reader.Dispose(); }
    }

    public class SqlDataAdapter
    {
        public SqlDataAdapter(SqlCommand selectCommand) { SelectCommand = selectCommand; }

        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
            : this(new SqlCommand(selectCommandText, selectConnection)) { }

        public SqlCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet) { return Fill(a => a.Fill(dataSet)); }

        public int Fill(DataSet dataSet, string srcTable) { return Fill(a => a.Fill(dataSet, srcTable)); }

        public int Fill(DataTable dataTable) { return Fill(a => a.Fill(dataTable)); }

        // Like SqlClient, Fill opens a closed connection and closes it again afterwards.
        int Fill(Func<MySqlDataAdapter, int> fill)
        {
            SqlConnection con = SelectCommand.Connection;
            bool open = con != null && con.Inner.State == ConnectionState.Closed;
            if (open) con.Open();
            try { return SelectCommand.Run(c => fill(new MySqlDataAdapter(c))); }
            finally { if (open) con.Close(); }
        }
    }

    // The rewrites of SQL Server text that MariaDB does not read. String literals are set aside first,
    // so text inside quotes is never changed.
    static class SqlText
    {
        static readonly Regex literal = new Regex(@"'(?:[^']|'')*'");
        static readonly Regex isnull = new Regex(@"\bISNULL\s*\(", RegexOptions.IgnoreCase);
        static readonly Regex castOrConvert = new Regex(@"\b(CAST|CONVERT)\s*\(", RegexOptions.IgnoreCase);
        static readonly Regex typeName = new Regex(@"^\s*[A-Za-z]+\s*(\(\s*(\d+|MAX)\s*(,\s*\d+\s*)?\))?\s*$", RegexOptions.IgnoreCase);
        static readonly Regex lastAs = new Regex(@"\sAS\s", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        // text + text where one side is a string literal (a set-aside literal is \u0001n\u0002)
        const string Operand = @"(?<![\w.\]])(\u0001\d+\u0002|@\w+|(?:[\w\[\]]+\.)*[\w\[\]]+)";
        static readonly Regex concat = new Regex(Operand + @"\s*\+\s*" + Operand);
        // SELECT SUM(g.c) FROM (SELECT SUM(x) AS c FROM ... GROUP BY ...) AS g, or the same with MAX or MIN:
        // a MariaDB derived table does not see the outer query's columns, so the aggregate of
        // aggregates is read as the one aggregate it equals, SELECT SUM(x) FROM ...
        const string Balanced = @"(?:[^()]|(?<o>\()|(?<-o>\)))*(?(o)(?!))";
        static readonly Regex nestedAggregate = new Regex(@"SELECT\s+(SUM|MAX|MIN)\s*\(\s*(\w+)\.(\w+)\s*\)\s+FROM\s*\(\s*SELECT\s+\1\s*\((" + Balanced
            + @")\)\s+AS\s+\3\s+FROM\b(" + Balanced + @")\bGROUP\s+BY\b[^()]*\)\s*AS\s+\2\b", RegexOptions.IgnoreCase);

        internal static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            var literals = new List<string>();
            string code = literal.Replace(sql, m => { literals.Add(m.Value); return "\u0001" + (literals.Count - 1) + "\u0002"; });
            code = isnull.Replace(code, "IFNULL(");
            code = nestedAggregate.Replace(code, m => "SELECT " + m.Groups[1].Value + "(" + m.Groups[4].Value + ") FROM" + m.Groups[5].Value);
            code = Casts(code);
            code = concat.Replace(code, m => m.Groups[1].Value[0] == '\u0001' || m.Groups[2].Value[0] == '\u0001'
                ? "CONCAT(" + m.Groups[1].Value + ", " + m.Groups[2].Value + ")" : m.Value);
            return Regex.Replace(code, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        // CONVERT(type, x) and CAST(x AS type), the innermost first.
        static string Casts(string code)
        {
            Match m = castOrConvert.Match(code);
            if (!m.Success) return code;
            var args = new List<string>();
            int depth = 1, start = m.Index + m.Length, i = start;
            for (; i < code.Length && depth > 0; i++)
            {
                char ch = code[i];
                if (ch == '(') depth++;
                else if (ch == ')' && --depth == 0) args.Add(code.Substring(start, i - start));
                else if (ch == ',' && depth == 1) { args.Add(code.Substring(start, i - start)); start = i + 1; }
            }
            if (depth > 0) return code;
            string head = code.Substring(0, m.Index), call = code.Substring(m.Index, i - m.Index), rest = Casts(code.Substring(i));
            if (m.Groups[1].Value.ToUpperInvariant() == "CONVERT")
            {
                if (args.Count != 2 || !typeName.IsMatch(args[0])) return head + call + rest;
                return head + Cast(Casts(args[1]).Trim(), args[0].Trim()) + rest;
            }
            string inner = Casts(string.Join(",", args));
            Match a = lastAs.Match(inner);
            if (!a.Success) return head + call + rest;
            return head + Cast(inner.Substring(0, a.Index).Trim(), inner.Substring(a.Index + a.Length).Trim()) + rest;
        }

        static string Cast(string expr, string type)
        {
            string t = Regex.Replace(type, @"\s+", "").ToUpperInvariant();
            if (t == "INT")
                return "CAST(TRUNCATE(" + expr + ", 0) AS SIGNED)";
            if (t == "VARCHAR")
                return "CAST(" + expr + " AS CHAR(30))"; // SQL Server's length when none is given
            return "CAST(" + expr + " AS " + type + ")";
        }
    }
}
