// A stand-in for Microsoft SQL Server, written for this project (not Microsoft's code).
// It listens for TDS 7.4 on 127.0.0.1 and hands every statement to SQLite (Microsoft.Data.Sqlite);
// sign-in is not rebuilt: any user and password are let in.
// Usage: SqlServer PORT DATABASE.db [SCRIPT.sql ...]   (each script is run batch by batch between GO lines)
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: SqlServer PORT DATABASE.db [SCRIPT.sql ...]");
            return 2;
        }
        int port = int.Parse(args[0]);
        string file = Path.GetFullPath(args[1]);
        using (var session = new Session(file))
        {
            foreach (string script in args.Skip(2))
            {
                foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    if (batch.Trim().Length == 0) continue;
                    try { session.ExecuteBatch(batch, new Dictionary<string, object>()); }
                    catch (SqlError e)
                    {
                        Console.Error.WriteLine(script + ": " + e.Message + "\n" + batch.Trim());
                        return 1;
                    }
                }
            }
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + ", data in " + file);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Tds(client, file).Serve()) { IsBackground = true }.Start();
        }
    }
}
