// Stand-in for SQL Server (SQL Server itself can't run on this machine).
// It listens on 127.0.0.1, speaks the TDS that Mono's System.Data.SqlClient speaks and hands the
// statements to SQLite: one database file per catalog (Initial Catalog) in the data folder.
// Start: SqlServer --data <folder> [--port 1433] [--database <name> <file.sql> ...]
// The SQL files are run against the named database at start (it is created when missing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>A catalog: one SQLite file in the data folder.</summary>
    class Catalog
    {
        static readonly Dictionary<string, Catalog> imCatalogs = new Dictionary<string, Catalog>(StringComparer.OrdinalIgnoreCase);
        public static string isDataFolder = ".";
        public readonly string isName;
        public readonly string isFile;
        /// <summary>p_Ins_No runs one at a time per catalog</summary>
        public readonly object InsNoLock = new object();
        /// <summary>the session that holds the write transaction (p_Ins_No runs in it)</summary>
        public TdsSession TxOwner;
        bool ibWal;

        Catalog(string vsName)
        {
            isName = vsName;
            isFile = Path.Combine(isDataFolder, vsName.ToLowerInvariant() + ".db");
        }

        /// <summary>the catalog of that name, null when its file is missing and vbCreate is false</summary>
        public static Catalog Get(string vsName, bool vbCreate)
        {
            if (string.IsNullOrEmpty(vsName)) { vsName = "master"; vbCreate = true; }
            if (vsName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || vsName.StartsWith(".")) return null;
            lock (imCatalogs)
            {
                Catalog c;
                if (!imCatalogs.TryGetValue(vsName, out c))
                {
                    c = new Catalog(vsName);
                    if (!File.Exists(c.isFile) && !vbCreate) return null;
                    imCatalogs[vsName] = c;
                }
                return c;
            }
        }

        public SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection("Data Source=" + isFile + ";Pooling=False;Default Timeout=30");
            conn.Open();
            conn.CreateFunction("getdate", () => DateTime.Now.ToString(SqlBatch.DateFormat), false);
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                // WAL lets the other sessions read while one writes; set once, it would wait for a writer's lock
                cmd.CommandText = "pragma busy_timeout = 30000;" + (ibWal ? "" : " pragma journal_mode = wal;");
                cmd.ExecuteNonQuery();
                ibWal = true;
            }
            return conn;
        }
    }

    class Program
    {
        static int Main(string[] args)
        {
            int liPort = 1433;
            string lsDatabase = null;
            List<string> llFiles = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) Catalog.isDataFolder = args[++i];
                else if (args[i] == "--port" && i + 1 < args.Length) liPort = int.Parse(args[++i]);
                else if (args[i] == "--database" && i + 1 < args.Length) lsDatabase = args[++i];
                else llFiles.Add(args[i]);
            }
            Directory.CreateDirectory(Catalog.isDataFolder);
            if (llFiles.Count > 0 && lsDatabase == null)
            {
                Console.Error.WriteLine("SQL files need --database <name>");
                return 2;
            }
            foreach (string lsFile in llFiles)
            {
                Catalog c = Catalog.Get(lsDatabase, true);
                using (SqliteConnection conn = c.Open())
                    foreach (string lsErr in SqlBatch.RunScript(conn, File.ReadAllText(lsFile)))
                        Console.Error.WriteLine(lsFile + ": " + lsErr);
                Console.WriteLine("ran " + lsFile + " against " + lsDatabase);
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, liPort);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + liPort + ", data in " + Path.GetFullPath(Catalog.isDataFolder));
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                TdsSession session = new TdsSession(client);
                Thread t = new Thread(session.Run);
                t.IsBackground = true;
                t.Start();
            }
        }
    }
}
