// The SQL side of the SQL Server stand-in: one SQLite file per database, T-SQL turned into SQLite,
// and the database's own procedures stored in table __procs.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

class Result
{
    public string[] Names;      // null: no rows, only a count
    public char[] Kinds;        // i int, l bigint, s smallint, t tinyint, b bit, f float, d datetime, n nvarchar
    public List<object[]> Rows;
    public long Count = -1;
    public ushort Cmd;
    public string Error;
}

class Db : IDisposable
{
    static readonly object InitLock = new object();
    static readonly ConcurrentDictionary<string, Dictionary<string, char>> Schemas = new ConcurrentDictionary<string, Dictionary<string, char>>();
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    const string Canon = "yyyy-MM-dd HH:mm:ss.fff";
    static readonly string[] Now = { "strftime", "(", "'%Y-%m-%d %H:%M:%f'", ",", "'now'", ",", "'localtime'", ")" };
    static readonly HashSet<string> Kw = new HashSet<string> { "select", "where", "and", "or", "not", "on", "in", "is", "like", "between", "as", "when", "then", "else", "case", "set", "values", "from", "by", "exists", "top", "distinct", "having", "join", "null", "return" };
    static readonly Regex DateTimeText = new Regex(@"^(\d{4}[-/]\d{1,2}[-/]\d{1,2}|\d{1,2}/\d{1,2}/\d{4}|\d{8})[ T]\d{1,2}:\d{2}(:\d{2}(\.\d{1,7})?)?( ?[AaPp][Mm])?$");
    static readonly Regex DateOnly = new Regex(@"^\d{4}[-/]\d{1,2}[-/]\d{1,2}$");

    readonly SqliteConnection c;
    readonly string path;

    Db(string file)
    {
        path = file;
        c = new SqliteConnection("Data Source=" + file + ";Pooling=False;Default Timeout=30");
        c.Open();
        Run(c, "PRAGMA busy_timeout=30000; PRAGMA journal_mode=WAL; create table if not exists __procs(name text primary key, params text, body text)");
    }

    // Opens <dataDir>/<name>.db; a new file is first filled from <scriptsDir>/<name>.sql.
    public static Db Open(string name)
    {
        var file = Path.Combine(Program.DataDir, name + ".db");
        lock (InitLock)
            if (!File.Exists(file))
            {
                var tmp = file + ".new";
                foreach (var x in new[] { "", "-wal", "-shm", "-journal" }) File.Delete(tmp + x);
                using (var d = new Db(tmp)) d.Script(name);
                File.Move(tmp, file);
            }
        return new Db(file);
    }

    public void Dispose() => c.Dispose();

    static void Run(SqliteConnection c, string sql)
    {
        using var cmd = c.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }

    void Script(string name)
    {
        var f = Path.Combine(Program.ScriptsDir, name + ".sql");
        if (!File.Exists(f)) return;
        Run(c, "BEGIN");
        foreach (var b in Regex.Split(File.ReadAllText(f), @"^[ \t]*GO[ \t]*;?[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        {
            var res = new List<Result>();
            Batch(b, res, true);
            foreach (var r in res) if (r.Error != null) Console.Error.WriteLine(name + ".sql: " + r.Error);
        }
        Run(c, "COMMIT");
    }

    // ---- requests ----

    public void Batch(string sql, List<Result> res, bool script = false)
    {
        var t = Tok(sql);
        if (t.Count > 2 && (L(t[0]) == "create" || L(t[0]) == "alter") && (L(t[1]) == "proc" || L(t[1]) == "procedure")) { StoreProc(t, res); return; }
        RunAll(Split(t), new Dictionary<string, object>(), new HashSet<string>(), res, script);
    }

    public void Call(string name, List<KeyValuePair<string, object>> args, List<Result> res)
    {
        name = ProcName(name);
        if (name != "sp_executesql") { Proc(name, args, res); return; }
        var vals = new Dictionary<string, object>();
        var strs = new HashSet<string>();
        if (args.Count > 1)
            foreach (var p in Decl(args[1].Value as string))
            {
                var a = args.Skip(2).FirstOrDefault(x => x.Key == p.Name);
                // A declared parameter with no value passed gets null here, whereas sp_executesql
                // in SQL Server fails because the parameter was not supplied.
                vals[p.Name] = Coerce(a.Value, p.Type);
                if (TypeKind(p.Type) == 's') strs.Add(p.Name);
            }
        RunAll(Split(Tok(args.Count > 0 ? args[0].Value as string ?? "" : "")), vals, strs, res, false);
    }

    static string ProcName(string n)
    {
        var t = Tok(n);
        return L(Unq(t.Count > 0 ? t[t.Count - 1] : n));
    }

    void Proc(string name, List<KeyValuePair<string, object>> args, List<Result> res)
    {
        string ps, body;
        using (var cmd = c.CreateCommand())
        {
            cmd.CommandText = "select params, body from __procs where name=@n";
            cmd.Parameters.AddWithValue("@n", name);
            using var r = cmd.ExecuteReader();
            if (!r.Read()) { res.Add(new Result { Error = "Could not find stored procedure '" + name + "'." }); return; }
            ps = r.GetString(0); body = r.GetString(1);
        }
        var vals = new Dictionary<string, object>();
        var strs = new HashSet<string>();
        var decl = Decl(ps);
        for (int i = 0; i < decl.Count; i++)
        {
            var p = decl[i];
            // A parameter with no default that the caller does not pass gets null here, whereas
            // SQL Server fails the call because the parameter was not supplied.
            object v = p.Default;
            int k = args.FindIndex(a => a.Key == p.Name);
            if (k >= 0) v = args[k].Value;
            else if (i < args.Count && string.IsNullOrEmpty(args[i].Key)) v = args[i].Value;
            vals[p.Name] = Coerce(v, p.Type);
            if (TypeKind(p.Type) == 's') strs.Add(p.Name);
        }
        RunAll(Split(Tok(body)), vals, strs, res, false);
    }

    void StoreProc(List<string> t, List<Result> res)
    {
        int i = 2;
        if (t.Count > 4 && L(Unq(t[2])) == "dbo" && t[3] == ".") i = 4;
        string name = L(Unq(t[i++]));
        int a = t.FindIndex(i, x => L(x) == "as");
        if (a < 0) { res.Add(new Result { Error = "CREATE PROCEDURE without AS" }); return; }
        var ps = t.GetRange(i, a - i);
        if (ps.Count > 1 && ps[0] == "(" && ps[ps.Count - 1] == ")") ps = ps.GetRange(1, ps.Count - 2);
        var body = t.GetRange(a + 1, t.Count - a - 1);
        if (body.Count > 1 && L(body[0]) == "begin" && L(body[body.Count - 1]) == "end") body = body.GetRange(1, body.Count - 2);
        using var cmd = c.CreateCommand();
        cmd.CommandText = "insert or replace into __procs(name, params, body) values(@n, @p, @b)";
        cmd.Parameters.AddWithValue("@n", name);
        cmd.Parameters.AddWithValue("@p", string.Join(" ", ps));
        cmd.Parameters.AddWithValue("@b", string.Join(" ", body));
        cmd.ExecuteNonQuery();
        res.Add(new Result());
    }

    class Param { public string Name, Type; public object Default; }

    // "@a varchar(50), @b int = 0" -> names (lower case, no @), types, defaults.
    static List<Param> Decl(string s)
    {
        var list = new List<Param>();
        if (string.IsNullOrWhiteSpace(s)) return list;
        var t = Tok(s);
        foreach (var it in SplitTop(t, 0, t.Count, ","))
        {
            if (it.Count < 2 || it[0][0] != '@') continue;
            var p = new Param { Name = it[0].Substring(1), Type = L(Unq(it[1])) };
            int e = it.IndexOf("=");
            // OUTPUT is cut from the declaration, so no value ever flows back to the caller
            // through it, unlike SQL Server.
            if (e > 0) p.Default = Literal(it.GetRange(e + 1, it.Count - e - 1).TakeWhile(x => L(x) != "output" && L(x) != "out").ToList());
            list.Add(p);
        }
        return list;
    }

    static object Literal(List<string> it)
    {
        if (it.Count == 0 || L(it[0]) == "null") return null;
        var s = string.Join("", it);
        if (s[0] == '\'') return Unquote(s);
        if (long.TryParse(s, NumberStyles.Integer, Inv, out var l)) return l;
        if (double.TryParse(s, NumberStyles.Float, Inv, out var d)) return d;
        return s;
    }

    static string Unquote(string s) => s.Substring(1, s.Length - 2).Replace("''", "'");

    void RunAll(List<List<string>> stmts, Dictionary<string, object> vals, HashSet<string> strs, List<Result> res, bool script)
    {
        foreach (var st in stmts)
        {
            string w = L(st[0]);
            try
            {
                if ((w == "exec" || w == "execute") && st.Count > 1)
                {
                    if (st[1] == "(")
                    {
                        // exec(@str): the string runs as a batch of its own
                        var s = string.Concat(SplitTop(st, 2, Match(st, 1), "+").Select(p =>
                            p.Count == 1 && p[0][0] == '\'' ? Unquote(p[0]) :
                            p.Count == 1 && p[0][0] == '@' ? Convert.ToString(vals.GetValueOrDefault(p[0].Substring(1)), Inv) : string.Join(" ", p)));
                        RunAll(Split(Tok(s)), new Dictionary<string, object>(), new HashSet<string>(), res, script);
                    }
                    else
                    {
                        int k = st.Count > 3 && st[2] == "." ? 3 : 1;
                        var args = new List<KeyValuePair<string, object>>();
                        foreach (var it0 in SplitTop(st, k + 1, st.Count, ","))
                        {
                            var it = it0; string key = "";
                            if (it.Count > 2 && it[0][0] == '@' && it[1] == "=") { key = it[0].Substring(1); it = it.GetRange(2, it.Count - 2); }
                            args.Add(new KeyValuePair<string, object>(key, it.Count == 1 && it[0][0] == '@' ? vals.GetValueOrDefault(it[0].Substring(1)) : Literal(it)));
                        }
                        Proc(L(Unq(st[k])), args, res);
                    }
                }
                else
                {
                    var sql = Translate(st, strs);
                    if (sql != null) res.Add(Exec(sql, vals, w));
                    if (w == "create" || w == "alter" || w == "drop") Schemas.TryRemove(path, out _);
                }
            }
            catch (Exception e)
            {
                res.Add(new Result { Error = e.Message + " [SQL: " + string.Join(" ", st) + "]" });
            }
            if (!script && res.Exists(r => r.Error != null)) return;
        }
    }

    Result Exec(List<string> t, Dictionary<string, object> vals, string verb)
    {
        using var cmd = c.CreateCommand();
        cmd.CommandText = string.Join(" ", t);
        foreach (var v in t.Where(x => x[0] == '@').Distinct())
            cmd.Parameters.AddWithValue(v, vals.GetValueOrDefault(v.Substring(1)) ?? DBNull.Value);
        using var r = cmd.ExecuteReader();
        int n = r.FieldCount;
        if (n == 0)
        {
            ushort code = (ushort)(verb == "insert" ? 0xC3 : verb == "delete" ? 0xC4 : verb == "update" ? 0xC5 : 0);
            return new Result { Count = code != 0 ? r.RecordsAffected : -1, Cmd = code };
        }
        var res = new Result { Names = new string[n], Kinds = new char[n], Rows = new List<object[]>() };
        var decl = new string[n];
        for (int i = 0; i < n; i++) { res.Names[i] = r.GetName(i); try { decl[i] = r.GetDataTypeName(i); } catch { decl[i] = ""; } }
        while (r.Read()) { var row = new object[n]; r.GetValues(row); res.Rows.Add(row); }
        for (int i = 0; i < n; i++) res.Kinds[i] = OutKind(decl[i], res.Rows, i);
        return res;
    }

    // Column type as SQL Server would give it: from the declared type, else from the values.
    static char OutKind(string decl, List<object[]> rows, int i)
    {
        int p = decl.IndexOf('(');
        string d = (p >= 0 ? decl.Substring(0, p) : decl).Trim().ToLowerInvariant();
        switch (d)
        {
            case "int": return 'i';
            case "bigint": return 'l';
            case "smallint": return 's';
            case "tinyint": return 't';
            case "bit": return 'b';
            case "float": case "real": case "money": case "smallmoney": case "decimal": case "numeric": return 'f';
            case "datetime": case "smalldatetime": case "date": case "datetime2": return 'd';
            case "integer": case "text": case "blob": case "": break; // no declared type: from the values
            default: return 'n';
        }
        bool s = false, dt = true, f = false, big = false, any = false;
        foreach (var row in rows)
        {
            var v = row[i];
            if (v is string || v is byte[]) { s = true; dt &= v is string x && x.Length == 23 && DateTime.TryParseExact(x, Canon, Inv, DateTimeStyles.None, out _); }
            else if (v is double) f = true;
            else if (v is long l) { any = true; if (l < int.MinValue || l > int.MaxValue) big = true; }
        }
        return s ? (dt ? 'd' : 'n') : f ? 'f' : big ? 'l' : any || d == "integer" ? 'i' : 'n';
    }

    // ---- values ----

    static char TypeKind(string type)
    {
        var t = type.ToLowerInvariant();
        if (t.Contains("date")) return 'd';
        if (t.Contains("char") || t.Contains("text")) return 's';
        if (t.Contains("int") || t == "bit") return 'i';
        if (t.Contains("float") || t.Contains("real") || t.Contains("money") || t.Contains("dec") || t.Contains("numeric")) return 'f';
        return 'x';
    }

    // A value bound to a parameter, converted as its declared type says.
    static object Coerce(object v, string type)
    {
        if (v == null || v is DBNull) return null;
        if (v is bool b) v = b ? 1L : 0L;
        if (v is int || v is short || v is byte) v = Convert.ToInt64(v);
        if (v is float fl) v = (double)fl;
        switch (TypeKind(type))
        {
            case 'd':
                if (v is string ds) { var x = ParseDate(ds, true); return x == null ? ds : x.Value.ToString(Canon, Inv); }
                break;
            case 'i':
                if (v is string si) return long.TryParse(si.Trim(), NumberStyles.Integer, Inv, out var l) ? l : double.TryParse(si, NumberStyles.Float, Inv, out var di) ? (long)di : v;
                if (v is double dd) return (long)dd;
                break;
            case 'f':
                if (v is string sf) return double.TryParse(sf, NumberStyles.Float, Inv, out var df) ? df : v;
                if (v is long lf) return (double)lf;
                break;
            case 's':
                if (v is string ss) return DateTimeText.IsMatch(ss.Trim()) && ParseDate(ss, false) is DateTime t ? t.ToString(Canon, Inv) : ss;
                if (v is long || v is double) return Convert.ToString(v, Inv);
                break;
        }
        return v is DateTime dt ? dt.ToString(Canon, Inv) : v;
    }

    public static DateTime? ParseDate(string s, bool loose)
    {
        s = s.Trim();
        if (DateTime.TryParseExact(s, Canon, Inv, DateTimeStyles.None, out var d)) return d;
        if (!loose && !DateTimeText.IsMatch(s) && !DateOnly.IsMatch(s)) return null;
        if (Regex.IsMatch(s, @"^\d{8}"))
            return DateTime.TryParseExact(s, new[] { "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm", "yyyyMMdd HH:mm:ss.fff", "yyyyMMdd" }, Inv, DateTimeStyles.None, out d) ? d : null;
        return DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d) ? d : null;
    }

    public static DateTime? ToDate(object v) => v is DateTime d ? d : v is string s ? ParseDate(s, true) : null;

    public static double? ToNum(object v)
    {
        switch (v)
        {
            case long l: return l;
            case double d: return d;
            case string s: return double.TryParse(s, NumberStyles.Float, Inv, out var x) ? x : s.Trim() == "" ? 0 : null;
            default: return null;
        }
    }

    // ---- T-SQL into SQLite ----

    static string L(string t) => t.ToLowerInvariant();
    static string Unq(string t) => t.Length > 1 && t[0] == '"' ? t.Substring(1, t.Length - 2) : t;
    static bool WordChar(char ch) => char.IsLetterOrDigit(ch) || ch == '_' || ch == '#' || ch == '$' || ch > 127;
    static bool IsWord(string t) => t[0] == '"' || !char.IsDigit(t[0]) && WordChar(t[0]);
    static bool IsNum(string t) => char.IsDigit(t[0]) || t[0] == '.' && t.Length > 1;

    // Tokens without white space or comments; [x] becomes "x", N'x' becomes 'x', @names lower case.
    static List<string> Tok(string s)
    {
        var t = new List<string>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char ch = s[i];
            int st = i;
            if (char.IsWhiteSpace(ch)) i++;
            else if (ch == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; }
            else if (ch == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; }
            else if (ch == '\'' || (ch == 'N' || ch == 'n') && i + 1 < n && s[i + 1] == '\'')
            {
                if (ch != '\'') st = ++i;
                for (i++; i < n; i++) if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') i++; else break; }
                i = Math.Min(i + 1, n);
                t.Add(s.Substring(st, i - st));
            }
            else if (ch == '[' || ch == '"')
            {
                int e = s.IndexOf(ch == '[' ? ']' : '"', i + 1);
                if (e < 0) e = n;
                t.Add("\"" + s.Substring(i + 1, e - i - 1) + "\"");
                i = e + 1;
            }
            else if (char.IsDigit(ch) || ch == '.' && i + 1 < n && char.IsDigit(s[i + 1]))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i + 1 < n && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(s[i + 1]) || "+-".IndexOf(s[i + 1]) >= 0)) for (i += 2; i < n && char.IsDigit(s[i]); i++) { }
                t.Add(s.Substring(st, i - st));
            }
            else if (ch == '@' || WordChar(ch))
            {
                for (i++; i < n && (WordChar(s[i]) || s[i] == '@'); i++) { }
                var w = s.Substring(st, i - st);
                t.Add(ch == '@' ? w.ToLowerInvariant() : w);
            }
            else
            {
                var two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||" || two == "!<" || two == "!>") i += 2; else i++;
                t.Add(s.Substring(st, i - st));
            }
        }
        return t;
    }

    static int Match(List<string> t, int open)
    {
        for (int d = 0, i = open; i < t.Count; i++)
        {
            if (t[i] == "(") d++;
            else if (t[i] == ")" && --d == 0) return i;
        }
        return t.Count - 1;
    }

    static int MatchBack(List<string> t, int close)
    {
        for (int d = 0, i = close; i >= 0; i--)
        {
            if (t[i] == ")") d++;
            else if (t[i] == "(" && --d == 0) return i;
        }
        return 0;
    }

    // Items of t[from..to) separated by sep outside parentheses.
    static List<List<string>> SplitTop(List<string> t, int from, int to, string sep)
    {
        var res = new List<List<string>> { new List<string>() };
        for (int d = 0, i = from; i < to; i++)
        {
            if (t[i] == "(") d++;
            if (t[i] == ")") d--;
            if (d == 0 && t[i] == sep) res.Add(new List<string>());
            else res[res.Count - 1].Add(t[i]);
        }
        res.RemoveAll(x => x.Count == 0);
        return res;
    }

    // A batch into statements: at ';' and where a new statement's first word stands.
    static List<List<string>> Split(List<string> t)
    {
        var res = new List<List<string>>();
        var cur = new List<string>();
        int d = 0;
        foreach (var tok in t)
        {
            if (tok == "(") d++;
            if (tok == ")") d--;
            if (d == 0 && tok == ";") { if (cur.Count > 0) res.Add(cur); cur = new List<string>(); continue; }
            if (d == 0 && cur.Count > 0 && Starts(L(tok), cur)) { res.Add(cur); cur = new List<string>(); }
            cur.Add(tok);
        }
        if (cur.Count > 0) res.Add(cur);
        return res;
    }

    static bool Starts(string w, List<string> cur)
    {
        string first = L(cur[0]), prev = L(cur[cur.Count - 1]);
        switch (w)
        {
            case "select":
                return prev != "union" && prev != "all" && prev != "except" && prev != "intersect" && first != "create"
                    && !(first == "insert" && !cur.Any(x => L(x) == "values"));
            case "insert": case "update": case "delete": return first != "create";
            case "exec": case "execute": case "truncate": case "create": case "declare": case "print": case "use": return true;
            case "alter": case "drop": return first != "alter";
            case "set": return first != "update";
            default: return false;
        }
    }

    Dictionary<string, char> Cols() => Schemas.GetOrAdd(path, _ =>
    {
        var d = new Dictionary<string, char>(StringComparer.OrdinalIgnoreCase);
        using var cmd = c.CreateCommand();
        cmd.CommandText = "select p.name, p.type from sqlite_master m, pragma_table_info(m.name) p where m.type='table'";
        using var r = cmd.ExecuteReader();
        while (r.Read())
        {
            char k = TypeKind(r.GetString(1));
            k = k == 'i' || k == 'f' ? 'n' : k;
            var name = r.GetString(0);
            d[name] = d.TryGetValue(name, out var o) && o != k ? 'x' : k;
        }
        return d;
    });

    // One statement into SQLite tokens; null for statements that are ignored.
    List<string> Translate(List<string> src, HashSet<string> strs)
    {
        var t = new List<string>(src);
        for (int i = 0; i < t.Count; i++)
        {
            if (L(Unq(t[i])) == "dbo" && i + 1 < t.Count && t[i + 1] == ".") { t.RemoveRange(i--, 2); continue; }
            if (t[i][0] == '\'' && t[i].Length < 40)
            {
                var s = Unquote(t[i]);
                if ((DateTimeText.IsMatch(s) || DateOnly.IsMatch(s)) && ParseDate(s, false) is DateTime dt) t[i] = "'" + dt.ToString(Canon, Inv) + "'";
            }
        }
        string w0 = L(t[0]), w1 = t.Count > 1 ? L(t[1]) : "";
        switch (w0)
        {
            // SET, USE and PRINT are dropped, so SET NOCOUNT, a change of database and printed
            // messages have no effect here, whereas SQL Server carries them out.
            case "set": case "use": case "print": return null;
            case "truncate": t.RemoveAt(1); t[0] = "delete"; t.Insert(1, "from"); break;
            case "delete": if (w1 != "from") t.Insert(1, "from"); break;
            case "insert": if (w1 != "into") t.Insert(1, "into"); break;
            case "create":
                if (w1 == "table") return CreateTable(t);
                t.RemoveAll(x => L(x) == "clustered" || L(x) == "nonclustered");
                break;
            case "alter":
                if (w1 == "table" && t.Count > 4)
                {
                    string a = L(t[3]);
                    // ALTER COLUMN and ADD CONSTRAINT are ignored, so the column keeps its old
                    // type and no constraint is enforced, unlike SQL Server.
                    if (a == "alter" || a == "add" && L(t[4]) == "constraint") return null;
                    if (a == "add") return new List<string> { "alter", "table", t[2], "add", "column" }.Concat(ColDef(t.GetRange(4, t.Count - 4))).ToList();
                }
                break;
        }
        var j = string.Join(" ", t);
        var m = Regex.Match(j, @"^select 1 from syscolumns where id = object_id \( ('[^']*') \) and name = ('[^']*')$", RegexOptions.IgnoreCase);
        if (m.Success) return Tok("select 1 from pragma_table_info(" + m.Groups[1].Value + ") where name = " + m.Groups[2].Value + " collate nocase");

        for (int i = 0; i + 1 < t.Count; i++)
            if (t[i + 1] == "(")
            {
                // SQLite's length counts trailing spaces, while SQL Server's LEN leaves them out.
                if (L(t[i]) == "isnull") t[i] = "ifnull";
                else if (L(t[i]) == "len") t[i] = "length";
            }
        Top(t);
        Arith(t, strs);
        return NowFn(t);
    }

    // TOP n / TOP (n) after SELECT [DISTINCT] becomes LIMIT n at the end of that select.
    static void Top(List<string> t)
    {
        for (int i = 1; i + 1 < t.Count; i++)
        {
            if (L(t[i]) != "top" || L(t[i - 1]) != "select" && L(t[i - 1]) != "distinct") continue;
            int e = t[i + 1] == "(" ? Match(t, i + 1) : i + 1;
            var n = t[i + 1] == "(" ? t.GetRange(i + 2, e - i - 2) : new List<string> { t[i + 1] };
            // PERCENT is dropped, so TOP 10 PERCENT gives 10 rows rather than SQL Server's ten
            // percent of the rows.
            if (e + 1 < t.Count && L(t[e + 1]) == "percent") e++;
            t.RemoveRange(i, e - i + 1);
            int k = i;
            for (int d = 0; k < t.Count; k++)
            {
                if (t[k] == "(") d++;
                else if (t[k] == ")" && d-- == 0) break;
            }
            t.Insert(k, "limit");
            t.InsertRange(k + 1, n);
        }
    }

    // Datetime arithmetic in days, and + between strings.
    void Arith(List<string> t, HashSet<string> strs)
    {
        for (int i = 1; i + 1 < t.Count; i++)
        {
            if (t[i] != "+" && t[i] != "-") continue;
            int a = LeftStart(t, i), b = RightEnd(t, i);
            if (a < 0 || b < 0) continue;
            char kl = OpKind(t, a, i - 1, strs), kr = OpKind(t, i + 1, b, strs);
            var l = t.GetRange(a, i - a);
            var r = t.GetRange(i + 1, b - i);
            List<string> rep = null;
            if (kl == 'd' && kr == 'd' && t[i] == "-")
                rep = new[] { "(", "julianday", "(" }.Concat(l).Concat(new[] { ")", "-", "julianday", "(" }).Concat(r).Concat(new[] { ")", ")" }).ToList();
            else if (kl == 'd' && kr == 'n' || kl == 'n' && kr == 'd' && t[i] == "+")
            {
                var (dd, nn) = kl == 'd' ? (l, r) : (r, l);
                rep = new[] { "strftime", "(", "'%Y-%m-%d %H:%M:%f'", ",", "julianday", "(" }.Concat(dd).Concat(new[] { ")", t[i], "(" }).Concat(nn).Concat(new[] { ")", ")" }).ToList();
            }
            else if (t[i] == "+" && kl != 'n' && kr != 'n' && (kl == 's' || kr == 's' || a > 0 && t[a - 1] == "||")) t[i] = "||"; // string + number stays numeric, as in T-SQL
            if (rep != null) { t.RemoveRange(a, b - a + 1); t.InsertRange(a, rep); i = a + rep.Count - 1; }
        }
    }

    static int LeftStart(List<string> t, int i)
    {
        int j = i - 1;
        if (t[j] == ")")
        {
            int k = MatchBack(t, j);
            return k > 0 && IsWord(t[k - 1]) && !Kw.Contains(L(t[k - 1])) ? k - 1 : k;
        }
        if (t[j][0] != '\'' && t[j][0] != '@' && !IsNum(t[j]) && !(IsWord(t[j]) && !Kw.Contains(L(t[j])))) return -1;
        while (j >= 2 && t[j - 1] == ".") j -= 2;
        return j;
    }

    static int RightEnd(List<string> t, int i)
    {
        int j = i + 1;
        if (t[j] == "(") return Match(t, j);
        if (IsWord(t[j]) && !Kw.Contains(L(t[j])))
        {
            if (j + 1 < t.Count && t[j + 1] == "(") return Match(t, j + 1);
            while (j + 2 < t.Count && t[j + 1] == ".") j += 2;
            return j;
        }
        return t[j][0] == '\'' || t[j][0] == '@' || IsNum(t[j]) ? j : -1;
    }

    // 'd' datetime, 's' string, 'n' number, '?' unknown.
    char OpKind(List<string> t, int a, int b, HashSet<string> strs)
    {
        string x = t[a];
        if (a == b)
        {
            if (x[0] == '\'') return 's';
            if (x[0] == '@') return strs.Contains(x.Substring(1)) ? 's' : 'n';
            if (IsNum(x)) return 'n';
            return ColKind(x);
        }
        if (x == "(" && Match(t, a) == b) return OpKind(t, a + 1, b - 1, strs);
        if (IsWord(x) && t[a + 1] == "(")
        {
            var f = L(x);
            return f == "getdate" || f == "strftime" ? 'd' : f == "julianday" || f == "count" || f == "length" || f == "len" ? 'n' : '?';
        }
        return t[b - 1] == "." ? ColKind(t[b]) : '?';
    }

    char ColKind(string x) => Cols().TryGetValue(Unq(x), out var k) ? k : '?';

    static List<string> NowFn(List<string> t)
    {
        for (int i = 0; i + 2 < t.Count; i++)
            if (L(t[i]) == "getdate" && t[i + 1] == "(" && t[i + 2] == ")") { t.RemoveRange(i, 3); t.InsertRange(i, Now); }
        return t;
    }

    // CREATE TABLE [dbo].[T] (col type [IDENTITY(1,1)] [NOT NULL|NULL] [PRIMARY KEY] [DEFAULT x], ...)
    static List<string> CreateTable(List<string> t)
    {
        int open = t.IndexOf("(");
        var res = t.GetRange(0, open + 1);
        // Table-level PRIMARY KEY, UNIQUE, FOREIGN KEY, CHECK and INDEX items are dropped, so SQL
        // Server's keys and checks are not enforced here.
        var items = SplitTop(t, open + 1, Match(t, open), ",")
            .Where(it => !new[] { "constraint", "primary", "unique", "foreign", "check", "index" }.Contains(L(it[0]))).ToList();
        for (int i = 0; i < items.Count; i++)
        {
            if (i > 0) res.Add(",");
            res.AddRange(ColDef(items[i]));
        }
        res.Add(")");
        return res;
    }

    static List<string> ColDef(List<string> it)
    {
        string type = L(Unq(it[1]));
        if (type == "text") type = "ntext"; // so that its declared type tells it from an expression's
        int k = 2;
        if (k < it.Count && it[k] == "(") { int e = Match(it, k); type += "(" + string.Join("", it.GetRange(k + 1, e - k - 1)) + ")"; k = e + 1; }
        var mods = new List<string>();
        bool ident = false;
        while (k < it.Count)
        {
            string w = L(it[k]);
            if (w == "identity") { ident = true; if (k + 1 < it.Count && it[k + 1] == "(") k = Match(it, k + 1); k++; }
            else if (w == "constraint" || w == "collate") k += 2;
            else if (w == "default")
            {
                int e = k + 1 < it.Count && it[k + 1] == "(" ? Match(it, k + 1) : k + 1 < it.Count && it[k + 1] == "-" ? k + 2 : k + 1;
                mods.Add("default"); mods.Add("(");
                mods.AddRange(NowFn(it.GetRange(k + 1, e - k)));
                mods.Add(")");
                k = e + 1;
            }
            else if (w == "clustered" || w == "nonclustered" || w == "rowguidcol") k++;
            else mods.Add(it[k++]);
        }
        // IDENTITY's seed and increment are ignored, and the column always becomes the primary
        // key. SQL Server honours both and makes the column a key only when declared so.
        if (ident) return new List<string> { it[0], "integer", "primary", "key", "autoincrement" };
        var res = new List<string> { it[0], type };
        if (TypeKind(type) == 's') { res.Add("collate"); res.Add("nocase"); }
        res.AddRange(mods);
        return res;
    }
}
