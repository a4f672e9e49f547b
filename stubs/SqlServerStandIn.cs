// Stand-in for SQL Server, which can't be had on this host: a DbProviderFactory on SQLite
// (Mono.Data.Sqlite) that runs the site's T-SQL after rewriting the few forms SQLite lacks,
// and creates the database from App_Data/install.sql when it is empty.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

public sealed class SqlServerStandIn : DbProviderFactory
{
    public static readonly SqlServerStandIn Instance = new SqlServerStandIn();

    static SqlServerStandIn()
    {
        SqliteFunction.RegisterFunction(typeof(DateDiff));
    }

    public override DbConnection CreateConnection() { return new SqliteConnection(); }

    public override DbCommand CreateCommand() { return new TSqlCommand(); }
}

/// <summary>
/// T-SQL DATEDIFF for the units the site sends: d (days) and M (months).
/// </summary>
[SqliteFunction(Name = "DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
public class DateDiff : SqliteFunction
{
    public override object Invoke(object[] args)
    {
        DateTime from = Convert.ToDateTime(args[1], CultureInfo.InvariantCulture);
        DateTime to = Convert.ToDateTime(args[2], CultureInfo.InvariantCulture);
        switch (args[0].ToString())
        {
            case "d": return (to.Date - from.Date).Days;
            case "M": return (to.Year - from.Year) * 12 + to.Month - from.Month;
            // Units other than d and M throw in this stub, unlike SQL Server's DATEDIFF, which
            // also takes units such as yy, hh and mi.
            default: throw new NotSupportedException("DATEDIFF unit " + args[0]);
        }
    }
}

/// <summary>
/// A SqliteCommand (sealed) that takes T-SQL.
/// </summary>
public class TSqlCommand : DbCommand
{
    static readonly object InstallLock = new object();
    static bool installed;
    readonly SqliteCommand cmd = new SqliteCommand();

    static string ToSqlite(string sql)
    {
        sql = Regex.Replace(sql, @"\bDatediff\s*\(\s*(\w+)\s*,", "DATEDIFF('$1',", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\(\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
        return Regex.Replace(sql, @"\bint\s+IDENTITY\(1,\s*1\)", "INTEGER", RegexOptions.IgnoreCase);
    }

    void Install()
    {
        lock (InstallLock)
        {
            if (installed) return;
            using (SqliteCommand count = new SqliteCommand("SELECT count(*) FROM sqlite_master", cmd.Connection))
            {
                // Unlike SQL Server, the first command run here builds the schema from install.sql
                // when the database holds no objects yet.
                if (Convert.ToInt32(count.ExecuteScalar()) == 0)
                {
                    string script = Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "install.sql");
                    count.CommandText = ToSqlite(File.ReadAllText(script));
                    count.ExecuteNonQuery();
                }
            }
            installed = true;
        }
    }

    public override string CommandText { get { return cmd.CommandText; } set { cmd.CommandText = ToSqlite(value); } }
    public override int CommandTimeout { get { return cmd.CommandTimeout; } set { cmd.CommandTimeout = value; } }
    public override CommandType CommandType { get { return cmd.CommandType; } set { cmd.CommandType = value; } }
    public override bool DesignTimeVisible { get; set; }
    public override UpdateRowSource UpdatedRowSource { get { return cmd.UpdatedRowSource; } set { cmd.UpdatedRowSource = value; } }
    protected override DbConnection DbConnection { get { return cmd.Connection; } set { cmd.Connection = (SqliteConnection)value; } }
    protected override DbParameterCollection DbParameterCollection { get { return cmd.Parameters; } }
    protected override DbTransaction DbTransaction { get { return cmd.Transaction; } set { cmd.Transaction = (SqliteTransaction)value; } }
    public override void Cancel() { cmd.Cancel(); }
    public override void Prepare() { cmd.Prepare(); }
    protected override DbParameter CreateDbParameter() { return cmd.CreateParameter(); }
    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { Install(); return cmd.ExecuteReader(behavior); }
    public override int ExecuteNonQuery() { Install(); return cmd.ExecuteNonQuery(); }
    public override object ExecuteScalar() { Install(); return cmd.ExecuteScalar(); }
}
