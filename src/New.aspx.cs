/*
 * Creates a new plan from the form and sends the browser to AddPlanInfo for it. The click handler
 * fills an M_MisPlan from the date and title boxes, the optional types value and the user's first
 * structure row, inserts it with insertID, and uses the returned ID in the redirect script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;
public partial class MIS_Plan_New : System.Web.UI.Page
{
    B_MisPlan bll = new B_MisPlan();
    M_MisPlan model = new M_MisPlan();
    DataTable dt=new DataTable();
    B_User buser = new B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
        buser.CheckIsLogin(Request.Url.LocalPath);
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        model.StartTime = DataConvert.CDate(TextStartDate.Text);
        model.EndTime = DataConvert.CDate(TextEndDate.Text);
        model.CreateTime = DateTime.Now;
        model.EditeTime = DateTime.Now; 
        model.Inputer = buser.GetLogin().UserName;
        model.Content = "";
        // Without a types value, Type keeps the model's default.
        if (!string.IsNullOrEmpty(Request["types"]))
        {
            model.Type = DataConvert.CLng(Request["types"]);
        }
        B_Structure struc = new B_Structure();
        // The first structure row linked to the user's UserID gives the Department; with none,
        // Department keeps its default.
        dt = struc.Sel("UserID=" + buser.GetLogin().UserID, "");
        if (dt != null && dt.Rows.Count > 0)
        {
            model.Department = DataConvert.CLng(dt.Rows[0]["ID"]);
        }
        if (TextTitle.Text != "")
        { model.PlanName = TextTitle.Text; }
        else
        {
            function.Alert("标题不能为空");
            
        }
        // insertID returns the new plan's ID, which the script uses to open AddPlanInfo.
        int id = bll.insertID(model);
        Response.Write("<script>alert('添加成功！'); location.href='AddPlanInfo.aspx?ID="+id+"';</script>");

    }
}
