/*
 * Reads the Structure table through SqlHelper; the int overload looks up one row by ID with a
 * bound parameter and no ordering.
 */
using System.Data;
using System.Data.SqlClient;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 部门 (table Structure)
    /// </summary>
    public class B_Structure
    {
        public DataTable Sel(int id)
        {
            return Sel("ID=@ID", "", new SqlParameter("ID", id));
        }

        public DataTable Sel(string where, string order, params SqlParameter[] param)
        {
            return SqlHelper.Select("Structure", where, order, param);
        }
    }
}
