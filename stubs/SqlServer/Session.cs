// A stand-in for Microsoft SQL Server, written for this project (not Microsoft's code).
// One client's session: its own SQLite connection, its transaction, batches, procedures and EXEC.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

class Session : IDisposable
{
    readonly SqliteConnection _connection;

    public Session(string file)
    {
        _connection = new SqliteConnection("Data Source=" + file + ";Default Timeout=30");
        _connection.Open();
        TSql.Register(_connection);
        Raw("PRAGMA journal_mode=WAL; PRAGMA busy_timeout=30000; " +
            "CREATE TABLE IF NOT EXISTS __procedure (name TEXT PRIMARY KEY COLLATE NOCASE, definition TEXT)");
    }

    public void Dispose() => _connection.Dispose();

    /// <summary>
    /// BEGIN IMMEDIATE takes SQLite's write lock on the whole database at once, so another
    /// session's write waits up to the 30-second busy timeout, unlike SQL Server, which locks only
    /// the rows and pages it touches.
    /// </summary>
    public void Begin() => Raw("BEGIN IMMEDIATE");
    public void Commit() => Raw("COMMIT");
    public void Rollback() => Raw("ROLLBACK");

    void Raw(string sql)
    {
        using var command = _connection.CreateCommand();
        command.CommandText = sql;
        try { command.ExecuteNonQuery(); }
        catch (SqliteException e) { throw new SqlError(e.Message); }
    }

    // A batch: its statements one after the other, with the parameters of sp_executesql.
    public List<Result> ExecuteBatch(string sql, Dictionary<string, object> parameters)
    {
        var nodes = TSql.Lex(sql);
        var solid = TSql.Solid(nodes);
        var statements = solid.Count > 1 && solid[0].Is("CREATE") && (solid[1].Is("PROCEDURE") || solid[1].Is("PROC"))
            ? new List<List<Node>> { nodes } : TSql.Split(nodes, K.Semi);
        var results = new List<Result>();
        foreach (var statement in statements) results.AddRange(ExecuteStatement(statement, parameters));
        return results;
    }

    List<Result> ExecuteStatement(List<Node> statement, Dictionary<string, object> parameters)
    {
        var s = TSql.Solid(statement);
        // SET statements are accepted and dropped, so options such as SET NOCOUNT ON change
        // nothing and row counts are still sent, unlike SQL Server, which applies them.
        if (s[0].Is("SET")) return new List<Result>();
        if (s[0].Is("CREATE") && (s[1].Is("PROCEDURE") || s[1].Is("PROC")))
        {
            string name = ProcedureName(s, 2, out _);
            using var command = _connection.CreateCommand();
            command.CommandText = "INSERT INTO __procedure (name, definition) VALUES (@name, @definition)";
            command.Parameters.AddWithValue("@name", name);
            command.Parameters.AddWithValue("@definition", string.Concat(statement));
            try { command.ExecuteNonQuery(); }
            catch (SqliteException) { throw new SqlError("There is already an object named '" + name + "' in the database."); }
            return new List<Result> { new Result() };
        }
        if (s[0].Is("EXEC") || s[0].Is("EXECUTE"))
        {
            string name = ProcedureName(s, 1, out int next);
            var named = new Dictionary<string, object>();
            var positional = new List<object>();
            foreach (var arg in TSql.Split(s.Skip(next).ToList(), K.Comma))
            {
                if (arg.Count > 2 && arg[0].Kind == K.Param && arg[1].Text == "=")
                    named[arg[0].Text] = Evaluate(arg.Skip(2).ToList(), parameters);
                else positional.Add(Evaluate(arg, parameters));
            }
            return ExecuteProcedure(name, named, positional);
        }
        return new List<Result> { Run(TSql.Translate(statement), parameters) };
    }

    static string ProcedureName(List<Node> s, int at, out int next)
    {
        if (s.Count > at + 2 && s[at].Is("dbo") && s[at + 1].Text == ".") at += 2;
        next = at + 1;
        return s[at].Text.Trim('[', ']');
    }

    object Evaluate(List<Node> expression, Dictionary<string, object> parameters)
    {
        var result = Run("SELECT " + TSql.Translate(expression), parameters);
        return result.Rows[0][0];
    }

    // A stored procedure by name: its parameters bound by name or by place, its body run statement by statement.
    public List<Result> ExecuteProcedure(string name, Dictionary<string, object> named, List<object> positional)
    {
        string definition;
        using (var command = _connection.CreateCommand())
        {
            command.CommandText = "SELECT definition FROM __procedure WHERE name = @name";
            command.Parameters.AddWithValue("@name", name);
            definition = command.ExecuteScalar() as string;
        }
        if (definition == null) throw new SqlError("Could not find stored procedure '" + name + "'.");
        var nodes = TSql.Lex(definition);
        var solid = TSql.Solid(nodes);
        ProcedureName(solid, 2, out int next);
        int index = nodes.IndexOf(solid[next]);
        int at = nodes.FindIndex(index, n => n.Is("AS"));
        var header = nodes.Skip(index).Take(at - index).ToList();
        if (header.Count(n => n.Kind != K.Space) == 1 && header.First(n => n.Kind != K.Space).Kind == K.Group)
            header = header.First(n => n.Kind == K.Group).Items;
        var parameters = new Dictionary<string, object>();
        int place = 0;
        foreach (var p in header.Where(n => n.Kind == K.Param))
        {
            // A parameter the caller leaves out becomes NULL, and a default written in the
            // procedure header is not applied, unlike SQL Server, which uses the default or raises
            // an error when there is none.
            object value = DBNull.Value;
            if (named.TryGetValue(p.Text, out object v)) value = v;
            else if (place < positional.Count) value = positional[place];
            place++;
            parameters[p.Text] = value;
        }
        var body = nodes.Skip(at + 1).ToList();
        solid = TSql.Solid(body);
        if (solid.Count > 1 && solid[0].Is("BEGIN") && solid[^1].Is("END"))
        {
            body.Remove(solid[0]);
            body.RemoveAt(body.LastIndexOf(solid[^1]));
        }
        var results = new List<Result>();
        foreach (var statement in TSql.Split(body, K.Semi)) results.AddRange(ExecuteStatement(statement, parameters));
        return results;
    }

    Result Run(string sql, Dictionary<string, object> parameters)
    {
        using var command = _connection.CreateCommand();
        command.CommandText = sql;
        foreach (var p in parameters) command.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
        try
        {
            using var reader = command.ExecuteReader();
            if (reader.FieldCount == 0)
            {
                reader.Dispose();
                if (!Regex.IsMatch(sql, @"^\s*(INSERT|UPDATE|DELETE)\b", RegexOptions.IgnoreCase)) return new Result();
                command.CommandText = "SELECT changes()";
                command.Parameters.Clear();
                return new Result { RowCount = Convert.ToInt32(command.ExecuteScalar()) };
            }
            var result = new Result { Names = new string[reader.FieldCount], Types = new string[reader.FieldCount], Rows = new List<object[]>() };
            for (int i = 0; i < reader.FieldCount; i++) result.Names[i] = reader.GetName(i);
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                if (result.Rows.Count == 0) DeclaredTypes(reader, result);
                result.Rows.Add(row);
            }
            if (result.Rows.Count == 0) DeclaredTypes(reader, result);
            return result;
        }
        catch (SqliteException e) { throw new SqlError(e.Message); }
        catch (InvalidOperationException e) { throw new SqlError(e.Message); }
    }

    static void DeclaredTypes(SqliteDataReader reader, Result result)
    {
        for (int i = 0; i < reader.FieldCount; i++)
        {
            try { result.Types[i] = reader.GetDataTypeName(i); }
            catch (Exception) { result.Types[i] = null; }
        }
    }

    // The value of a client's parameter as SQLite keeps it: dates as text in one form, bits as 0 or 1.
    public static object Stored(object value) => value switch
    {
        null => DBNull.Value,
        bool b => b ? 1L : 0L,
        decimal d => (double)d,
        DateTime d => d.ToString(TSql.DateFormat, CultureInfo.InvariantCulture),
        string s => TSql.NormalizeDate(s),
        _ => value,
    };
}
