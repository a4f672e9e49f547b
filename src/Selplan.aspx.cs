/*
 * Finds the current user's plans for a chosen period and binds them to Repeater1. The type query
 * value picks weekly (1), monthly (2) or, for any other value, custom, and year, month and week
 * define the period. Weekly and monthly plans must start and end on exactly the computed days,
 * while custom plans need only start or end in that month. getInfo builds each plan's link from
 * its Status.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

public partial class MIS_Plan_Selplan : System.Web.UI.Page
{
    B_MisPlan bll = new B_MisPlan();
    M_MisPlan mmp = new M_MisPlan();
    DataTable dt=new DataTable();
    B_User buser = new B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(Request["type"]))
        {
            int type = DataConvert.CLng(Request["type"]);
            int year = DataConvert.CLng(Request["year"]);
            int month = DataConvert.CLng(Request["month"]);
            // Single quotes are doubled because the name is placed inside SQL string literals.
            string userName = (buser.GetLogin().UserName ?? "").Replace("'", "''");
            if (type == 1)
            {
                int week = DataConvert.CLng(Request["week"]);
                DateTime d1 = BeginDateOfWeeks(year, month, week);
                DateTime d2 = EndDateOfWeeks(year, month, week);
                // Datediff(d, …)=0 requires the same calendar day; d1 and d2 are written into the
                // SQL text in the server's default DateTime format.
                dt = bll.Sel("Inputer='" + userName + "' And type=1 And Datediff(d,StartTime,'" + d1 + "')=0 And Datediff(d,EndTime,'" + d2 + "')=0", "");

            }
            else if (type == 2)
            {

                // DateTime.DaysInMonth gives the last day, for example 29 for month 2 of a leap
                // year, and throws ArgumentOutOfRangeException when month is outside 1 to 12.
                int days = DateTime.DaysInMonth(year, month);
                DateTime d1 = DataConvert.CDate(year + "-" + month + "-01");
                DateTime d2 = DataConvert.CDate(year + "-" + month + "-" + days);
                dt = bll.Sel("Inputer='" + userName + "' And type=2 And Datediff(d,StartTime,'" + d1 + "')=0 And Datediff(d,EndTime,'" + d2 + "')=0", "");



            }
            else
            {
                DateTime d1 = DataConvert.CDate(year + "-" + month + "-01");
                // Datediff(M, …)=0 matches a plan that starts or ends in the same calendar month
                // as d1.
                dt = bll.Sel("Inputer='" + userName + "' And type=3 And (Datediff(M,StartTime,'" + d1 + "')=0 or Datediff(M,EndTime,'" + d1 + "')=0)", "");
            }
            Repeater1.DataSource = dt;
            Repeater1.DataBind();
        }
    }
    /// <summary>
    /// 根据传入的年份，月份，周，返回指定周的开始日期！
    /// </summary>
    /// <param name="year">年</param>
    /// <param name="month">月</param>
    /// <param name="week">周</param>
    /// <returns>指定周的开始日期</returns>
    public static DateTime BeginDateOfWeeks(int year, int month, int week)
    {
        DateTime firstDay = new DateTime(year, month, 1);
        // Weeks run Sunday to Saturday, and week 1 is the one holding the 1st: when the 1st is a
        // Wednesday (DayOfWeek 3), week 1 begins 3 days earlier and week 2 begins 4 days after the
        // 1st.
        int begin = (week - 1) * 7 - Convert.ToInt32(firstDay.DayOfWeek);
        DateTime beginDate = firstDay.AddDays(begin);
        return beginDate;
    }

    /// <summary>
    /// 根据传入的年份，月份，周，返回指定周的结束日期！
    /// </summary>
    /// <param name="year">年</param>
    /// <param name="month">月</param>
    /// <param name="week">周</param>
    /// <returns>指定周的结束日期</returns>
    public static DateTime EndDateOfWeeks(int year, int month, int week)
    {
        return BeginDateOfWeeks(year, month, week).AddDays(6);
    }
    protected string getInfo(int id)
    {
        
        mmp = bll.SelReturnModel(id);
        string link = "<a href='PlanInfoView.aspx?ID="+ id +"'>" + HttpUtility.HtmlEncode(mmp.PlanName) + "</a>";
        // Status 0 plans open in AddPlanInfo for further editing; any other status opens the
        // read-only PlanInfoView.
        if (mmp.Status == 0)
        {
            link = "<a href='AddPlanInfo.aspx?ID="+id+"'>"+ HttpUtility.HtmlEncode(mmp.PlanName) +"</a>";
        }
        return link;
    }
}
