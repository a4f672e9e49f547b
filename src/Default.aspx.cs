/*
 * Guards the plan landing page: each load calls CheckIsLogin with the request path, and the page
 * runs no other server-side logic.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using EvreTix.BLL;
using EvreTix.Model;
using EvreTix.SQLDAL;
using EvreTix.Common;
public partial class MIS_Plan : System.Web.UI.Page
{
    B_User buser = new B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
        buser.CheckIsLogin(Request.Url.LocalPath);
    }
}
