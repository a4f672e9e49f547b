/*
 * Wraps the MisInfo table for the BLL: select, insert, update and delete each go straight to
 * SqlHelper with the table name fixed.
 */
using System.Data;
using System.Data.SqlClient;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    public class B_MisInfo
    {
        public DataTable Sel(string where, string order, params SqlParameter[] param)
        {
            return SqlHelper.Select("MisInfo", where, order, param);
        }

        public int insert(M_MisInfo model)
        {
            return SqlHelper.Insert("MisInfo", model);
        }

        public int Update(string set, string where)
        {
            // No parameters are passed, so set and where must hold their values as literal SQL
            // text.
            return SqlHelper.Update("MisInfo", set, where, new SqlParameter[0]);
        }

        public int Del(int id)
        {
            return SqlHelper.ExecuteNonQuery("DELETE FROM MisInfo WHERE ID=@ID", new SqlParameter("ID", id));
        }
    }
}
