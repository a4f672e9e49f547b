// Stand-in for the portal's sign-in page, which is not part of this module: it signs the typed
// user name in with forms authentication, with no password, and goes back to ReturnUrl.
// B_User treats a name that UserInfo doesn't hold as not signed in.
using System.Web;
using System.Web.Security;

public class SignIn : IHttpHandler
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        string name = context.Request.Form["UserName"];
        if (!string.IsNullOrEmpty(name))
        {
            FormsAuthentication.RedirectFromLoginPage(name, false);
            return;
        }
        context.Response.Write("<form method='post'>用户名 <input name='UserName' /> <input type='submit' value='登录' /></form>");
    }
}
