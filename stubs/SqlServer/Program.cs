// 代替 SQL Server（stands in for SQL Server）：在 127.0.0.1:<端口> 上讲 TDS 协议，
// 把客户端（Mono 的 System.Data.SqlClient、LINQ to SQL）发来的每条 T-SQL 语句改写后交给 SQLite 执行。
// 用法：SqlServer <端口> <数据库文件> <建库脚本>；数据库文件还不存在时先执行建库脚本（按 GO 分批）。
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

static class Program
{
    static int Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); // varchar 参数按 GBK 解码
        int port = int.Parse(args[0]);
        string dbFile = Path.GetFullPath(args[1]);
        if (!File.Exists(dbFile))
        {
            try { CreateDatabase(dbFile, args[2]); }
            catch (Exception e) { Console.Error.WriteLine("database script failed: " + e.Message); return 1; }
        }
        string connStr = "Data Source=" + dbFile + ";Pooling=False;Default Timeout=10";
        // This binds only the loopback address, unlike SQL Server, which can also accept
        // connections from other hosts. Each client then gets its own background thread and SQLite
        // connection.
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() =>
            {
                try { new Session(client.GetStream(), Open(connStr)).Run(); }
                catch (Exception e) { Console.Error.WriteLine(e); }
                finally { client.Close(); }
            }) { IsBackground = true }.Start();
        }
    }

    // 每个客户端会话一个 SQLite 连接：WAL 日志，忙时最多等 10 秒
    public static SqliteConnection Open(string connStr)
    {
        var db = new SqliteConnection(connStr);
        db.Open();
        // Here getdate() yields local time as a 'yyyy-MM-dd HH:mm:ss.fff' string, whereas SQL
        // Server's GETDATE() returns a datetime value.
        db.CreateFunction("getdate", () => Values.FormatDate(DateTime.Now));
        db.CreateFunction("dtnorm", (object v) => v == null || v is DBNull ? null : Values.FormatDate(Values.ParseDate(v)));
        using (var cmd = db.CreateCommand())
        {
            cmd.CommandText = "PRAGMA journal_mode=WAL; PRAGMA busy_timeout=10000;";
            cmd.ExecuteNonQuery();
        }
        return db;
    }

    // 在临时文件里执行建库脚本，成功后再改名，半途失败不会留下残缺的库
    static void CreateDatabase(string dbFile, string script)
    {
        string tmp = dbFile + ".new";
        foreach (string f in new[] { tmp, tmp + "-wal", tmp + "-shm" }) File.Delete(f);
        using (var db = Open("Data Source=" + tmp + ";Pooling=False"))
        {
            var session = new Session(null, db);
            foreach (string batch in System.Text.RegularExpressions.Regex.Split(File.ReadAllText(script), @"^[ \t]*GO[ \t]*\r?$",
                System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                string error = session.RunScript(batch);
                if (error != null) throw new Exception(error);
            }
            // 脚本里的日期常量（如 '2010-1-1'）统一存成 'yyyy-MM-dd HH:mm:ss.fff'，LINQ 按原值比较更新时才能对上
            var dateCols = new List<string>();
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandText = "SELECT m.name, p.name FROM sqlite_master m, pragma_table_info(m.name) p " +
                    "WHERE m.type='table' AND (p.type LIKE '%date%' OR p.type LIKE '%time%')";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        dateCols.Add("UPDATE [" + r.GetString(0) + "] SET [" + r.GetString(1) + "]=dtnorm([" + r.GetString(1) + "]) WHERE [" + r.GetString(1) + "] IS NOT NULL");
                foreach (string sql in dateCols)
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }
        }
        File.Move(tmp, dbFile);
    }
}
