// Stand-in for SQL Server: turns the T-SQL the project writes into SQLite's and runs it on one
// database file through Mono.Data.Sqlite. Not the real server: no general T-SQL, only what the
// project's own SQL uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStub
{
    /// <summary>What one statement gave: a result set (Names and Rows) or a row count.</summary>
    class Result
    {
        public string[] Names;
        public List<object[]> Rows;
        /// <summary>Rows changed by INSERT, UPDATE or DELETE; -1 for anything else.</summary>
        public int Count = -1;
    }

    class SqlEngine : IDisposable
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        static readonly Regex Literal = new Regex(@"'(?:[^']|'')*'?");
        static readonly Regex CreateProc = new Regex(@"^\s*CREATE\s+PROC(?:EDURE)?\s+([\w.\[\]]+)(.*?)\s+AS\s+(.*)$", I);
        static readonly Regex Top = new Regex(@"^SELECT\s+TOP\s+(\d+)\s+(.*)$", I);
        static readonly Regex Dml = new Regex(@"^(INSERT|UPDATE|DELETE)\b", I);
        static readonly Regex ParamName = new Regex(@"@\w+");
        static bool registered;
        readonly SqliteConnection db;

        public SqlEngine(string file)
        {
            lock (typeof(SqlEngine))
            {
                if (!registered)
                {
                    SqliteFunction.RegisterFunction(typeof(DateDiff));
                    SqliteFunction.RegisterFunction(typeof(Len));
                    registered = true;
                }
            }
            db = new SqliteConnection("Data Source=" + file);
            db.Open();
            RunOne("CREATE TABLE IF NOT EXISTS stub_procedures (name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT)", null);
        }

        public void Dispose() { db.Dispose(); }

        /// <summary>Runs one batch: a CREATE PROCEDURE alone, or statements split at semicolons.</summary>
        public void Run(string batch, IDictionary<string, object> args, Action<Result> each)
        {
            var m = CreateProc.Match(batch);
            if (m.Success)
            {
                RunOne("INSERT OR REPLACE INTO stub_procedures VALUES (@n, @p, @b)", new Dictionary<string, object> {
                    { "@n", ProcName(m.Groups[1].Value) }, { "@p", m.Groups[2].Value }, { "@b", m.Groups[3].Value } });
                each(new Result());
                return;
            }
            foreach (var statement in Split(batch))
                each(RunOne(statement, args));
        }

        /// <summary>Runs a procedure made by CREATE PROCEDURE; parameters it declares and isn't given are NULL.</summary>
        public void RunProcedure(string name, IDictionary<string, object> args, Action<Result> each)
        {
            var found = RunOne("SELECT params, body FROM stub_procedures WHERE name = @n",
                new Dictionary<string, object> { { "@n", ProcName(name) } });
            if (found.Rows.Count == 0)
                throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
            var all = new Dictionary<string, object>(args);
            // Declared parameters that are not passed become NULL, and any default written after
            // them is ignored. SQL Server instead uses that default, or raises an error when a
            // parameter without one is missing.
            foreach (Match p in ParamName.Matches((string)found.Rows[0][0]))
                if (!all.ContainsKey(p.Value.ToLowerInvariant())) all[p.Value.ToLowerInvariant()] = null;
            Run((string)found.Rows[0][1], all, each);
        }

        static string ProcName(string name)
        {
            // The schema is dropped, so dbo.X and another schema's X name the same procedure here.
            // SQL Server keeps them apart.
            var parts = name.Replace("[", "").Replace("]", "").Split('.');
            return parts[parts.Length - 1];
        }

        /// <summary>Splits at semicolons outside string literals and translates each piece.</summary>
        static List<string> Split(string batch)
        {
            var statements = new List<string>();
            var current = new StringBuilder();
            int at = 0;
            Action<string, bool> code = (text, beforeLiteral) =>
            {
                text = Regex.Replace(text, @"\bdbo\.", "", I);
                text = Regex.Replace(text, @"\bISNULL\s*\(", "IFNULL(", I);
                text = Regex.Replace(text, @"\bDATEDIFF\s*\(\s*(\w+)\s*,", "DATEDIFF('$1',", I);
                text = ParamName.Replace(text, p => p.Value.ToLowerInvariant());
                if (beforeLiteral) text = Regex.Replace(text, @"\bN$", "");   // N'...' is just '...'
                var pieces = text.Split(';');
                current.Append(pieces[0]);
                for (int i = 1; i < pieces.Length; i++)
                {
                    statements.Add(current.ToString());
                    current.Clear().Append(pieces[i]);
                }
            };
            foreach (Match lit in Literal.Matches(batch))
            {
                code(batch.Substring(at, lit.Index - at), true);
                current.Append(lit.Value);
                at = lit.Index + lit.Length;
            }
            code(batch.Substring(at), false);
            statements.Add(current.ToString());
            var result = new List<string>();
            foreach (var s in statements)
            {
                var t = s.Trim();
                if (t.Length > 0) result.Add(Top.Replace(t, "SELECT $2 LIMIT $1"));
            }
            return result;
        }

        Result RunOne(string sql, IDictionary<string, object> args)
        {
            using (var cmd = new SqliteCommand(sql, db))
            {
                if (args != null)
                    foreach (var a in args) cmd.Parameters.Add(new SqliteParameter(a.Key, a.Value ?? DBNull.Value));
                using (var r = cmd.ExecuteReader())
                {
                    var res = new Result();
                    if (r.FieldCount == 0)
                    {
                        if (Dml.IsMatch(sql)) res.Count = r.RecordsAffected;
                        return res;
                    }
                    res.Names = new string[r.FieldCount];
                    for (int i = 0; i < res.Names.Length; i++) res.Names[i] = r.GetName(i);
                    res.Rows = new List<object[]>();
                    while (r.Read())
                    {
                        var row = new object[r.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = Value(r, i);
                        res.Rows.Add(row);
                    }
                    return res;
                }
            }
        }

        static object Value(SqliteDataReader r, int i)
        {
            // Mono.Data.Sqlite converts by the declared column type; text it can't read as that
            // type (such as '2/12/2000' in a DATETIME column) comes back as the text itself.
            try { return r.GetValue(i); }
            catch (FormatException) { return r.GetString(i); }
        }

        static bool ToDate(object v, out DateTime d)
        {
            d = default(DateTime);
            if (v == null || v is DBNull) return false;
            if (v is DateTime) { d = (DateTime)v; return true; }
            var s = Convert.ToString(v, CultureInfo.InvariantCulture);
            return DateTime.TryParseExact(s, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
                || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
        }

        /// <summary>T-SQL's DATEDIFF for months (m) and days (d); dates as text: yyyyMMdd, the culture's or ISO form.</summary>
        [SqliteFunction(Name = "DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
        class DateDiff : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                DateTime x, y;
                // A value that is not NULL but can't be read as a date also gives NULL. SQL Server
                // raises a conversion error for it.
                if (!ToDate(a[1], out x) || !ToDate(a[2], out y)) return null;
                switch (Convert.ToString(a[0]).ToLowerInvariant())
                {
                    case "m": case "mm": case "month": return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
                    case "d": case "dd": case "day": return (long)(y.Date - x.Date).TotalDays;
                    // Dateparts other than month and day, such as year or hour, give NULL here.
                    // SQL Server supports them.
                    default: return null;
                }
            }
        }

        /// <summary>T-SQL's LEN: characters without the trailing spaces.</summary>
        [SqliteFunction(Name = "LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
        class Len : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (a[0] == null || a[0] is DBNull) return null;
                return (long)Convert.ToString(a[0], CultureInfo.InvariantCulture).TrimEnd(' ').Length;
            }
        }
    }
}
