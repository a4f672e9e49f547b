/*
 * Shows a plan read-only: its header labels, its daily-plan and summary entries, and links to the
 * previous and next plans. All loading happens on the first request, and the only postback handler
 * sends the user to AddPlanInfo for editing. The header loads for any ID, while the entry lists
 * and the navigation are filtered to the current user's rows. The dt field is shared by the binds
 * and the navigation methods, so each call replaces it.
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
using EvreTix.Model;
using EvreTix.SQLDAL;
using System.Data.SqlClient;
using EvreTix.Common;

public partial class MIS_Plan_PlanInfoView : System.Web.UI.Page
{
    B_MisPlan bmp =new B_MisPlan();
    /// <summary>
    /// Filled only on the first request, since no postback handler here reads it.
    /// </summary>
    M_MisPlan mmp = new M_MisPlan();
    B_MisInfo bll = new B_MisInfo();
    M_MisInfo model = new M_MisInfo();
    DataTable dt=new DataTable();
    B_User buser = new B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
        buser.CheckIsLogin(Request.Url.LocalPath);
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request["ID"]))
            {
                mmp = bmp.SelReturnModel(DataConvert.CLng(Request["ID"]));
                lblTitle.Text = HttpUtility.HtmlEncode(mmp.PlanName);
                lblStartTime.Text = mmp.StartTime.ToString();
                lblEndTime.Text = mmp.EndTime.ToString();
                lblEditTime.Text = mmp.EditeTime.ToString();
                lblType.Text = getType(mmp.Type);
                lblInputer.Text = mmp.Inputer;
                lblDepart.Text = getStru(mmp.Department);
                lblVersion.Text = mmp.Version.ToString();
            }

            Bind1();
            Bind2();
            lblPre.Text = getpre();
            lblNext.Text = getnext();
        }
    }
    
    /// <summary>
    /// 绑定日计划
    /// </summary>
    protected void Bind1()
    {
        SqlParameter[] Param = { new SqlParameter("ProID", Request["ID"]), new SqlParameter("Inputer", (object)buser.GetLogin().UserName ?? DBNull.Value) };
        // Same Type 2 filter as AddPlanInfo.Bind1; a null user name matches no rows.
        dt = bll.Sel(" Type=2  And ProID=@ProID And Inputer=@Inputer", "", Param);
        Repeater1.DataSource = dt;
        Repeater1.DataBind();
    }
    /// <summary>
    ///绑定小结信息
    /// </summary>
    protected void Bind2()
    {
        SqlParameter[] Param = { new SqlParameter("ProID",Request["ID"]), new SqlParameter("Inputer", (object)buser.GetLogin().UserName ?? DBNull.Value) };
        dt = bll.Sel(" Type=1 And ProID=@ProID And Inputer=@Inputer", "", Param);
        Repeater2.DataSource = dt;
        Repeater2.DataBind();
    }
    
    protected void lbtEditV_Click(object source, System.EventArgs e)
    {
        // The ID is passed on as received; AddPlanInfo then compares the plan's Inputer with the
        // current user.
        Response.Redirect("AddPlanInfo.aspx?ID=" + Request["ID"]);
    }
    /// <summary>
    /// Same mapping as AddPlanInfo.getType, but type 3 uses a shorter label.
    /// </summary>
    protected string getType(int type)
    {
        string typeStr = "";
        switch (type)
        {
            case 1: typeStr = "周计划"; break;
            case 2: typeStr = "月计划"; break;
            case 3: typeStr = "自定义"; break;
            default: typeStr = "周计划"; break;

        }
        return typeStr;
    }
    protected string getStru(int id)
    {
        B_Structure bll = new B_Structure();
        DataTable dt = bll.Sel(id);
        string name = "企业名称";
        if (dt != null && dt.Rows.Count > 0)
        {
            name = dt.Rows[0]["Name"].ToString();
        }
        return name;
    }
    protected string getpre()
    {
        string pagerstr = "";
        if (!string.IsNullOrEmpty(Request["ID"]))
        {
            // The filter is built as text: the ID goes through DataConvert.CLng into a number, and
            // single quotes in the user name are doubled so the name stays inside the SQL string
            // literal.
            dt = bmp.Sel("ID<" + DataConvert.CLng(Request.QueryString["ID"]) + " And Inputer='" + (buser.GetLogin().UserName ?? "").Replace("'", "''") + "'", "ID desc");
        }
        if (dt != null && dt.Rows.Count > 0)
        {
            // Navigation links stay on this read-only page rather than on AddPlanInfo.
            pagerstr = "<a href='PlanInfoView.aspx?ID=" + dt.Rows[0]["ID"] + "'>上一个</a>";
            return pagerstr;
        }
        else
        {
            return "上一个";
        }
    }
    protected string getnext()
    {
        string pagerstr = "";
        if (!string.IsNullOrEmpty(Request["ID"]))
        {
            // Same text filter as getpre, reversed to the next higher ID in ascending order.
            dt = bmp.Sel("ID>" + DataConvert.CLng(Request.QueryString["ID"]) + " And Inputer='" + (buser.GetLogin().UserName ?? "").Replace("'", "''") + "'", "ID asc");
        }
        if (dt != null && dt.Rows.Count > 0)
        {
            pagerstr = "<a href='PlanInfoView.aspx?ID=" + dt.Rows[0]["ID"] + "'>下一个</a>";
            return pagerstr;
        }
        else
        {
            return "下一个";
        }
    }
}
