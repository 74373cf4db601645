// A stand-in for Microsoft SQL Server, written for this project (not Microsoft's code).
// This file turns the T-SQL that the project sends into SQLite's SQL and runs it:
// only as much T-SQL as the project's code, its database script and its tests use.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

enum K { Space, Word, Str, Num, Param, Op, Comma, Semi, Group }

// A token, or (Kind == Group) a parenthesised list of nodes.
class Node
{
    public K Kind;
    public string Text;
    public List<Node> Items;
    public bool Is(string word) => Kind == K.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
    public override string ToString() => Kind == K.Group ? "(" + string.Concat(Items) + ")" : Text;
}

// What one statement gave: a result set (Names != null) or a row count (-1: none).
class Result
{
    public string[] Names;
    public string[] Types;
    public List<object[]> Rows;
    public int RowCount = -1;
}

class SqlError : Exception
{
    public SqlError(string message) : base(message) { }
}

static class TSql
{
    public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
    static readonly Regex IsoDate = new(@"^\d{4}-\d{1,2}-\d{1,2}([ T]\d{1,2}:\d{2}(:\d{2}(\.\d{1,7})?)?)?$");
    static readonly Regex UsDate = new(@"^\d{1,2}/\d{1,2}/\d{4}( \d{1,2}:\d{2}(:\d{2})?( ?[AP]M)?)?$", RegexOptions.IgnoreCase);

    // A text that SQL Server would take for a date is stored and compared in one form.
    public static string NormalizeDate(string text)
    {
        string s = text.Trim();
        string[] formats = { "yyyy-M-d", "yyyy-M-d H:mm", "yyyy-M-d H:mm:ss", "yyyy-M-d H:mm:ss.FFFFFFF", "yyyy-M-dTH:mm:ss", "yyyy-M-dTH:mm:ss.FFFFFFF",
            "M/d/yyyy", "M/d/yyyy H:mm", "M/d/yyyy H:mm:ss", "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt", "M/d/yyyy h:mm:sstt" };
        if ((IsoDate.IsMatch(s) || UsDate.IsMatch(s)) &&
            DateTime.TryParseExact(s, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d))
            return d.ToString(DateFormat, CultureInfo.InvariantCulture);
        return text;
    }

    public static List<Node> Lex(string sql)
    {
        var root = new List<Node>();
        var stack = new Stack<List<Node>>();
        var cur = root;
        int i = 0;
        while (i < sql.Length)
        {
            char c = sql[i];
            int start = i;
            if (char.IsWhiteSpace(c)) { while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++; cur.Add(new Node { Kind = K.Space, Text = " " }); continue; }
            if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-') { while (i < sql.Length && sql[i] != '\n') i++; cur.Add(new Node { Kind = K.Space, Text = " " }); continue; }
            if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*') { int e = sql.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? sql.Length : e + 2; cur.Add(new Node { Kind = K.Space, Text = " " }); continue; }
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\''))
            {
                if (c != '\'') i++;
                var sb = new StringBuilder();
                i++;
                while (true)
                {
                    if (i >= sql.Length) throw new SqlError("Unclosed quotation mark after the character string '" + sb + "'.");
                    if (sql[i] == '\'') { if (i + 1 < sql.Length && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                    sb.Append(sql[i++]);
                }
                // Every string literal that reads as a date is rewritten to the DateFormat form
                // wherever it stands, so SELECT '2020-1-2' gives '2020-01-02 00:00:00.000' here,
                // unlike SQL Server, which returns the literal as written.
                cur.Add(new Node { Kind = K.Str, Text = "'" + NormalizeDate(sb.ToString()).Replace("'", "''") + "'" });
                continue;
            }
            // A doubled ]] inside a bracketed name is not read as an escaped bracket, unlike SQL
            // Server: here the name ends at the first ].
            if (c == '[') { int e = sql.IndexOf(']', i); i = e < 0 ? sql.Length : e + 1; cur.Add(new Node { Kind = K.Word, Text = sql.Substring(start, i - start) }); continue; }
            if (char.IsLetter(c) || c == '_' || c == '#')
            {
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || sql[i] == '#')) i++;
                cur.Add(new Node { Kind = K.Word, Text = sql.Substring(start, i - start) });
                continue;
            }
            if (c == '@')
            {
                i++;
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@')) i++;
                cur.Add(new Node { Kind = K.Param, Text = sql.Substring(start, i - start).ToLowerInvariant() });
                continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < sql.Length && char.IsDigit(sql[i + 1])))
            {
                while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                cur.Add(new Node { Kind = K.Num, Text = sql.Substring(start, i - start) });
                continue;
            }
            i++;
            switch (c)
            {
                case '(':
                    var g = new Node { Kind = K.Group, Items = new List<Node>() };
                    cur.Add(g); stack.Push(cur); cur = g.Items; break;
                case ')':
                    if (stack.Count == 0) throw new SqlError("Incorrect syntax near ')'.");
                    cur = stack.Pop(); break;
                case ',': cur.Add(new Node { Kind = K.Comma, Text = "," }); break;
                case ';': cur.Add(new Node { Kind = K.Semi, Text = ";" }); break;
                default:
                    if (i < sql.Length && (c == '<' || c == '>' || c == '!') && (sql[i] == '=' || sql[i] == '>')) i++;
                    cur.Add(new Node { Kind = K.Op, Text = sql.Substring(start, i - start) });
                    break;
            }
        }
        if (stack.Count != 0) throw new SqlError("Incorrect syntax: a '(' is not closed.");
        return root;
    }

    // Splits a node list at top-level separators of one kind.
    public static List<List<Node>> Split(List<Node> items, K separator)
    {
        var parts = new List<List<Node>> { new() };
        foreach (var n in items)
            if (n.Kind == separator) parts.Add(new List<Node>());
            else parts[^1].Add(n);
        parts.RemoveAll(p => p.All(n => n.Kind == K.Space));
        return parts;
    }

    public static List<Node> Solid(List<Node> items) => items.Where(n => n.Kind != K.Space).ToList();

    // One unit of translated SQL: its text, and whether it is a string (so '+' next to it joins strings).
    record Unit(string Text, bool IsText);

    public static string Translate(List<Node> items)
    {
        var s = Solid(items);
        if (s.Count > 2 && s[0].Is("CREATE") && s[1].Is("TABLE")) return TranslateCreateTable(items);
        return string.Concat(Units(items).Select(u => u.Text));
    }

    static List<Unit> Units(List<Node> items)
    {
        var units = new List<Unit>();
        for (int i = 0; i < items.Count; i++)
        {
            Node n = items[i];
            Node next = Next(items, i, out int ni);
            if (n.Is("dbo") && next != null && next.Kind == K.Op && next.Text == ".") { i = ni; continue; }
            if (n.Is("TOP") && next != null && next.Kind == K.Group)
            {
                Node after = Next(items, ni, out int ai);
                // TOP (n) PERCENT is dropped whole, so every row comes back, unlike SQL Server,
                // which returns only that share of the rows.
                if (after != null && after.Is("PERCENT")) { i = ai; continue; }
            }
            if (n.Kind == K.Word && next != null && next.Kind == K.Group)
            {
                string name = n.Text.ToUpperInvariant();
                if (name == "CAST" || name == "CONVERT")
                {
                    List<Node> expr, type;
                    if (name == "CAST")
                    {
                        int at = next.Items.FindLastIndex(x => x.Is("AS"));
                        if (at < 0) throw new SqlError("Incorrect syntax near 'CAST'.");
                        expr = next.Items.Take(at).ToList();
                        type = next.Items.Skip(at + 1).ToList();
                    }
                    else
                    {
                        var args = Split(next.Items, K.Comma);
                        type = args[0];
                        expr = args[1];
                    }
                    units.Add(ConvertTo(string.Concat(Units(expr).Select(u => u.Text)), Solid(type)));
                    i = ni;
                    continue;
                }
                if (name == "ISNULL") { units.Add(new Unit("IFNULL" + GroupText(next), false)); i = ni; continue; }
                // SQLite's last_insert_rowid() is kept per connection and gives 0 rather than NULL
                // when nothing has been inserted, unlike SQL Server's SCOPE_IDENTITY, which stays
                // within the current scope and gives NULL.
                if (name == "SCOPE_IDENTITY") { units.Add(new Unit("last_insert_rowid()", false)); i = ni; continue; }
            }
            if (n.Kind == K.Group) { units.Add(new Unit(GroupText(n), false)); continue; }
            units.Add(new Unit(n.Text, n.Kind == K.Str));
        }
        // '+' between strings joins them
        for (int i = 0; i < units.Count; i++)
        {
            if (units[i].Text != "+") continue;
            Unit before = units.Take(i).LastOrDefault(u => u.Text != " ");
            Unit after = units.Skip(i + 1).FirstOrDefault(u => u.Text != " ");
            // A '+' next to a string literal or a CAST to text becomes concatenation, so '1' + 2
            // gives '12' here, unlike SQL Server, which converts the string by type precedence and
            // gives 3.
            if ((before != null && before.IsText) || (after != null && after.IsText)) units[i] = new Unit("||", false);
        }
        return units;
    }

    static string GroupText(Node group) => "(" + string.Concat(Units(group.Items).Select(u => u.Text)) + ")";

    static Node Next(List<Node> items, int i, out int index)
    {
        for (index = i + 1; index < items.Count; index++)
            if (items[index].Kind != K.Space) return items[index];
        return null;
    }

    static Unit ConvertTo(string expr, List<Node> type)
    {
        string name = type[0].Text.Trim('[', ']').ToLowerInvariant();
        var size = type.Count > 1 && type[1].Kind == K.Group ? Split(type[1].Items, K.Comma).Select(p => string.Concat(p).Trim()).ToList() : new List<string>();
        switch (name)
        {
            case "decimal": case "numeric":
                return new Unit("TSQL_ROUND(" + expr + ", " + (size.Count > 1 ? size[1] : "0") + ")", false);
            case "money":
                return new Unit("TSQL_ROUND(" + expr + ", 4)", false);
            case "int": case "bigint": case "smallint": case "tinyint": case "bit":
                return new Unit("CAST(" + expr + " AS INTEGER)", false);
            case "float": case "real":
                return new Unit("CAST(" + expr + " AS REAL)", false);
            case "char": case "varchar": case "nchar": case "nvarchar":
                return new Unit("CAST(" + expr + " AS TEXT)", true);
        }
        // Other types, among them datetime, date and uniqueidentifier, are refused in CAST and
        // CONVERT here, though SQL Server defines them.
        throw new SqlError("Type " + name + " is not a defined system type.");
    }

    // CREATE TABLE: SQL Server's column types, kept so that the answers carry them, on SQLite's storage.
    static string TranslateCreateTable(List<Node> items)
    {
        int at = items.FindIndex(x => x.Kind == K.Group);
        var columns = new List<string>();
        foreach (var def in Split(items[at].Items, K.Comma))
        {
            var s = Solid(def);
            string column = s[0].Text, type = s[1].Text.Trim('[', ']').ToLowerInvariant();
            int rest = 2;
            var size = new List<string>();
            if (s.Count > 2 && s[2].Kind == K.Group) { size = Split(s[2].Items, K.Comma).Select(p => string.Concat(p).Trim()).ToList(); rest = 3; }
            var tail = s.Skip(rest).ToList();
            // An IDENTITY column always becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT, so its
            // seed and increment are ignored and it becomes the key, unlike SQL Server, which
            // starts at the seed and adds the increment.
            if (tail.Any(x => x.Is("IDENTITY"))) { columns.Add(column + " INTEGER PRIMARY KEY AUTOINCREMENT"); continue; }
            string decl = type switch
            {
                "decimal" or "numeric" => "REAL DECIMAL_" + (size.Count > 0 ? size[0] : "18") + "_" + (size.Count > 1 ? size[1] : "0"),
                "money" => "REAL DECIMAL_19_4",
                "char" or "varchar" or "nchar" or "nvarchar" => type + " COLLATE TSQL",
                _ => type,
            };
            columns.Add(column + " " + decl + string.Concat(tail.Select(x => " " + (x.Kind == K.Group ? GroupText(x) : x.Text))));
        }
        return string.Concat(Units(items.Take(at).ToList()).Select(u => u.Text)) + "(" + string.Join(", ", columns) + ")";
    }

    // SQL Server's text comparison (case and trailing spaces ignored), its rounding of CAST/CONVERT to
    // decimal(p, s) (half away from zero, on the decimal value) and GETDATE().
    public static void Register(SqliteConnection connection)
    {
        connection.CreateCollation("TSQL", (a, b) =>
            string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), CultureInfo.InvariantCulture, CompareOptions.IgnoreCase));
        connection.CreateFunction("TSQL_ROUND", (object x, long scale) =>
            x == null || x is DBNull ? null : (object)(double)Math.Round((decimal)Convert.ToDouble(x, CultureInfo.InvariantCulture), (int)scale, MidpointRounding.AwayFromZero));
        connection.CreateFunction("GETDATE", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture));
    }
}
