/*
 * Runs the SqlServer program under stubs as a child dotnet process for the tests in the Database
 * collection. It also gives those tests the connection string and a Scalar helper for reading rows
 * back. The constructor finds the solution root, builds the server's command line from the port in
 * MyConstring and a new temporary database file, and blocks until the server prints its first
 * line. Dispose kills that process and removes the temporary files, so each run starts from the
 * two scripts alone.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace BridaRel.Tests
{
    // Starts stubs/SqlServer on a fresh database file with the project's database script and the tests' rows (Data.sql),
    // at the port that MyConstring in App.config names; stops it at the end.
    public class DatabaseFixture : IDisposable
    {
        private readonly Process _server;
        private readonly string _file;

        public DatabaseFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "BridaRel.slnx"))) root = Path.GetDirectoryName(root);
            // First throws if there is no built SqlServer.dll anywhere under the server's bin
            // folder.
            string server = Directory.GetFiles(Path.Combine(root, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories).First();
            // Takes the part after the comma in Data Source, as in host,port, so MyConstring must
            // name its port that way or the index fails.
            string port = new SqlConnectionStringBuilder(ConnectionString).DataSource.Split(',')[1];
            // A GUID in the name gives each run its own empty database file.
            _file = Path.Combine(Path.GetTempPath(), "bridarel-tests-" + Guid.NewGuid().ToString("N") + ".db");
            // Paths are quoted in case they hold spaces. BridaRel.sql comes before Data.sql
            // because the server runs its scripts in argument order and the test rows need the
            // tables.
            _server = Process.Start(new ProcessStartInfo("dotnet", string.Join(" ", "\"" + server + "\"", port, "\"" + _file + "\"",
                "\"" + Path.Combine(root, "src", "Database", "BridaRel.sql") + "\"", "\"" + Path.Combine(root, "tests", "BridaRel.Tests", "Data.sql") + "\""))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            // The server prints its listening line only after both scripts have run. If a batch
            // fails, it writes the error to standard error and exits, so ReadLine gets null and
            // that error text goes into the exception.
            if (_server.StandardOutput.ReadLine() == null)
                throw new InvalidOperationException("the SQL Server stand-in did not start: " + _server.StandardError.ReadToEnd());
        }

        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString; }
        }

        // Reads back what a job wrote.
        public static object Scalar(string sql)
        {
            // Opens a new connection on every call and returns the first column of the first row,
            // or null when the query yields no rows.
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // Waiting for the exit lets the process release the database file before it is
            // deleted.
            _server.Kill();
            _server.WaitForExit();
            // Deletes the file and any file whose name begins with it, so files written beside it
            // under that name go too.
            foreach (string f in Directory.GetFiles(Path.GetDirectoryName(_file), Path.GetFileName(_file) + "*")) File.Delete(f);
        }
    }

    /// <summary>
    /// xUnit builds one DatabaseFixture for all classes marked Collection("Database") and runs
    /// those classes one after another, so they share one server and see each other's inserts.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
