/*
 * Reads and writes the MisPlan table through SqlHelper and turns one row, found by ID, into an
 * M_MisPlan. SelReturnModel is built on Sel, and insertID passes on the ID that SqlHelper.Insert
 * reads back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    public class B_MisPlan
    {
        public M_MisPlan SelReturnModel(int id)
        {
            // An ID with no row gives this model with its defaults (PlanName empty, dates
            // DateTime.MinValue, numbers 0), never null.
            M_MisPlan model = new M_MisPlan();
            DataTable dt = Sel("ID=@ID", "", new SqlParameter("ID", id));
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                model.PlanName = row["PlanName"].ToString();
                // Convert.ToDateTime and Convert.ToInt32 throw on a NULL column, so each column
                // read here must hold a value.
                model.StartTime = Convert.ToDateTime(row["StartTime"]);
                model.EndTime = Convert.ToDateTime(row["EndTime"]);
                model.EditeTime = Convert.ToDateTime(row["EditeTime"]);
                model.Type = Convert.ToInt32(row["Type"]);
                model.Inputer = row["Inputer"].ToString();
                model.Department = Convert.ToInt32(row["Department"]);
                model.Version = Convert.ToInt32(row["Version"]);
                model.Status = Convert.ToInt32(row["Status"]);
            }
            return model;
        }

        public DataTable Sel(string where, string order, params SqlParameter[] param)
        {
            return SqlHelper.Select("MisPlan", where, order, param);
        }

        public int Update(string set, string where, params SqlParameter[] param)
        {
            return SqlHelper.Update("MisPlan", set, where, param);
        }

        /// <summary>
        /// 添加计划, returns the new plan's ID
        /// </summary>
        public int insertID(M_MisPlan model)
        {
            // Every public property of the model becomes a column, so CreateTime and Content are
            // inserted too.
            return SqlHelper.Insert("MisPlan", model);
        }
    }
}
