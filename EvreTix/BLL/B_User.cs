using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    public class B_User
    {
        /// <summary>
        /// The signed-in user, looked up once a request; a name that UserInfo doesn't hold counts as not signed in (UserName null).
        /// </summary>
        public M_UserInfo GetLogin()
        {
            HttpContext context = HttpContext.Current;
            M_UserInfo user = context.Items[typeof(M_UserInfo)] as M_UserInfo;
            if (user != null)
            {
                return user;
            }
            user = new M_UserInfo();
            context.Items[typeof(M_UserInfo)] = user;
            if (context.Request.IsAuthenticated)
            {
                DataTable dt = SqlHelper.Select("UserInfo", "UserName=@UserName", "", new[] { new SqlParameter("UserName", context.User.Identity.Name) });
                if (dt.Rows.Count > 0)
                {
                    user.UserID = Convert.ToInt32(dt.Rows[0]["UserID"]);
                    user.UserName = dt.Rows[0]["UserName"].ToString();
                }
            }
            return user;
        }

        /// <summary>
        /// Sends a visitor who is not signed in to the sign-in page, which brings him back to url.
        /// </summary>
        public void CheckIsLogin(string url)
        {
            if (GetLogin().UserName == null)
            {
                HttpContext.Current.Response.Redirect(FormsAuthentication.LoginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(url));
            }
        }
    }
}
