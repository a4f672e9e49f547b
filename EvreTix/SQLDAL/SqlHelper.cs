/*
 * Runs SQL through whichever ADO.NET provider the Connection connection string names, opening a
 * new connection for each call. Run builds the connection and command from that provider's
 * factory, copies the SqlParameter values onto provider parameters and hands the command to a
 * delegate, which ExecuteTable, ExecuteScalar and ExecuteNonQuery supply; Select, Insert and
 * Update compose the SQL text for them.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace EvreTix.SQLDAL
{
    /// <summary>
    /// Runs the BLL's SQL through the provider that web.config's connection string names.
    /// </summary>
    public static class SqlHelper
    {
        static readonly ConnectionStringSettings Setting = ConfigurationManager.ConnectionStrings["Connection"];

        static T Run<T>(string sql, SqlParameter[] param, Func<DbCommand, T> run)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory(Setting.ProviderName);
            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = Setting.ConnectionString;
                conn.Open();
                DbCommand cmd = factory.CreateCommand();
                cmd.Connection = conn;
                cmd.CommandText = sql;
                foreach (SqlParameter p in param)
                {
                    DbParameter dp = cmd.CreateParameter();
                    // Names get exactly one leading @, so "ID" and "@ID" both bind to @ID in the
                    // SQL.
                    dp.ParameterName = "@" + p.ParameterName.TrimStart('@');
                    dp.Value = p.Value ?? DBNull.Value;
                    cmd.Parameters.Add(dp);
                }
                // The delegate runs inside the using block, so a reader is fully consumed before
                // the connection closes.
                return run(cmd);
            }
        }

        public static DataTable ExecuteTable(string sql, params SqlParameter[] param)
        {
            return Run(sql, param, cmd =>
            {
                DataTable dt = new DataTable();
                using (DbDataReader reader = cmd.ExecuteReader()) { dt.Load(reader); }
                return dt;
            });
        }

        public static object ExecuteScalar(string sql, params SqlParameter[] param)
        {
            return Run(sql, param, cmd => cmd.ExecuteScalar());
        }

        public static int ExecuteNonQuery(string sql, params SqlParameter[] param)
        {
            return Run(sql, param, cmd => cmd.ExecuteNonQuery());
        }

        public static DataTable Select(string table, string where, string order, SqlParameter[] param)
        {
            // where is pasted in as SQL text and must not be empty, since WHERE is always written;
            // Select("MisPlan", "ID=@ID", "", p) gives SELECT * FROM MisPlan WHERE ID=@ID.
            return ExecuteTable("SELECT * FROM " + table + " WHERE " + where + (order == "" ? "" : " ORDER BY " + order), param);
        }

        /// <summary>
        /// Inserts the model's properties into the table's columns of the same names; returns the new row's ID.
        /// </summary>
        public static int Insert(string table, object model)
        {
            // M_MisInfo, for example, gives INSERT INTO MisInfo (ProID, MID, Title, …) VALUES
            // (@ProID, @MID, @Title, …).
            PropertyInfo[] props = model.GetType().GetProperties();
            string sql = "INSERT INTO " + table + " (" + string.Join(", ", props.Select(p => p.Name)) + ") VALUES ("
                + string.Join(", ", props.Select(p => "@" + p.Name)) + "); SELECT SCOPE_IDENTITY()";
            // The trailing SELECT SCOPE_IDENTITY() makes the new identity the first column of the
            // first row, which ExecuteScalar returns.
            return Convert.ToInt32(ExecuteScalar(sql, props.Select(p => new SqlParameter(p.Name, p.GetValue(model) ?? DBNull.Value)).ToArray()));
        }

        public static int Update(string table, string set, string where, SqlParameter[] param)
        {
            return ExecuteNonQuery("UPDATE " + table + " SET " + set + " WHERE " + where, param);
        }
    }
}
