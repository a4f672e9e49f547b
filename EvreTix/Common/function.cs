using System.Web;

namespace EvreTix.Common
{
    public static class function
    {
        /// <summary>
        /// Alerts msg, goes to url, and ends the response.
        /// </summary>
        public static void JsAlert(string msg, string url)
        {
            Write("alert('" + msg + "');location.href='" + url + "';");
        }

        /// <summary>
        /// Alerts msg, goes back, and ends the response.
        /// </summary>
        public static void Alert(string msg)
        {
            Write("alert('" + msg + "');history.back();");
        }

        static void Write(string script)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Write("<script>" + script + "</script>");
            response.End();
        }
    }
}
