/*
 * Lets the user who entered a plan add daily-plan entries, summaries and file attachments to it,
 * rename it and publish it. Every request loads the plan named by the ID query value into mmp and
 * compares its Inputer with the logged-in user. First loads then fill the header labels, the three
 * repeaters and the previous/next links. The add handlers insert M_MisInfo rows whose Type marks
 * the kind (2 daily plan, 1 summary, 11 files), and several handlers set the plan's Status back to
 * 0, while publishing sets it to 1 and raises Version. The dt field is reused by every query
 * method, so it holds only the latest result.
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
using EvreTix.Model;
using EvreTix.SQLDAL;
using EvreTix.Common;

public partial class MIS_Plan_AddPlanInfo :System.Web.UI.Page
{
    /// <summary>
    /// Plan header loaded in Page_Load on every request, postbacks included, so lbtSubmit_Click can
    /// read its Version.
    /// </summary>
    B_MisPlan bmp = new B_MisPlan();
    M_MisPlan mmp = new M_MisPlan();
    B_MisInfo bll = new B_MisInfo();
    M_MisInfo model = new M_MisInfo();
    /// <summary>
    /// Shared result table, replaced in turn by Bind1, Bind2, Bind3, getpre and getnext.
    /// </summary>
    DataTable dt=new DataTable();
    B_User buser = new B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
        buser.CheckIsLogin(Request.Url.LocalPath);
        if (!string.IsNullOrEmpty(Request["ID"]))
        {
            // Loaded outside the IsPostBack block so that both the ownership test below and the
            // postback handlers see the stored plan.
            mmp = bmp.SelReturnModel(DataConvert.CLng(Request["ID"]));
            // Only the plan's Inputer may work on this page; anyone else gets a no-rights alert,
            // with Default.aspx given as the target page.
            if (mmp.Inputer != buser.GetLogin().UserName)
            {
                function.JsAlert("无权编辑此计划！", "Default.aspx");
            }
        }
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request["ID"]))
            {
                // The label shows the HTML-encoded name, while txtTile below gets the raw name as
                // the editable value that lbtEdit_Click later saves.
                lblTitle.Text = HttpUtility.HtmlEncode(mmp.PlanName);
                lblStartTime.Text = mmp.StartTime.ToString();
                lblEndTime.Text = mmp.EndTime.ToString();
                lblEditTime.Text = mmp.EditeTime.ToString();
                lblType.Text = getType(mmp.Type);
                lblInputer.Text = mmp.Inputer;
                lblDepart.Text = getStru(mmp.Department);
                lblVersion.Text = mmp.Version.ToString();
                txtTile.Text = mmp.PlanName;
            }

            // Each Bind call replaces dt and getpre/getnext replace it again; editTit starts
            // hidden until lbtEditV_Click shows it.
            Bind1();
            Bind2();
            Bind3();
            lblPre.Text = getpre();
            lblNext.Text = getnext();
            editTit.Visible = false;
        }
    }
    /// <summary>
    /// 绑定日计划
    /// </summary>
    protected void Bind1()
    {
        // ProID is the raw query string and Inputer limits rows to the logged-in user; a null user
        // name is sent as DBNull, and Inputer=NULL matches no row under standard SQL comparison,
        // so the list comes back empty.
        SqlParameter[] Param = { new SqlParameter("ProID", Request["ID"]), new SqlParameter("Inputer", (object)buser.GetLogin().UserName ?? DBNull.Value) };
        // Type 2 rows are the daily-plan entries that Button1_Click inserts.
        dt = bll.Sel(" Type=2  And ProID=@ProID And Inputer=@Inputer", "", Param);
        Repeater1.DataSource = dt;
        Repeater1.DataBind();
    }
    /// <summary>
    ///绑定小结信息
    /// </summary>
    protected void Bind2()
    {
        SqlParameter[] Param = { new SqlParameter("ProID", Request["ID"]), new SqlParameter("Inputer", (object)buser.GetLogin().UserName ?? DBNull.Value) };
        // Type 1 rows are the summaries inserted by Button2_Click.
        dt = bll.Sel(" Type=1 And ProID=@ProID And Inputer=@Inputer", "", Param);
        Repeater2.DataSource = dt;
        Repeater2.DataBind();
    }
    /// <summary>
    /// Binds Repeater3 to the Type 11 rows, which Button3_Click creates with the uploaded file
    /// paths as Content.
    /// </summary>
    protected void Bind3()
    {
        SqlParameter[] Param = { new SqlParameter("ProID", Request["ID"]), new SqlParameter("Inputer", (object)buser.GetLogin().UserName ?? DBNull.Value) };
        dt = bll.Sel("ProID=@ProID And Type=11 And Inputer=@Inputer", "", Param);
        Repeater3.DataSource = dt;
        Repeater3.DataBind();

    }
    /// <summary>
    /// 添加计划
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Content comes straight from the posted log_1 form field rather than from a server
        // control.
        model.Content = Request["log_1"];
        model.CreateTime = DateTime.Now;
            model.Type = 2;
        model.Inputer = buser.GetLogin().UserName;
        model.MID = 0;
        // Convert.ToInt32 turns a missing ID into 0 and throws FormatException on non-numeric
        // text.
        model.ProID = Convert.ToInt32(Request["ID"]);
        model.Title = txtTitle.Text;
        bll.insert(model);
        SqlParameter[] Param = { new SqlParameter("ID", Request["ID"]) };
        // Adding an entry puts the plan's Status back to 0, which makes Selplan link it to this
        // edit page again until it is published.
        bmp.Update("Status=0" , "ID=@ID", Param);
        // The target given is this page with the ID passed through DataConvert.CLng, so the lists
        // are rebound on the first-load path.
        function.JsAlert("添加成功！","AddPlanInfo.aspx?ID="+DataConvert.CLng(Request["ID"]));
    }
    /// <summary>
    /// 添加小结
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button2_Click(object sender, EventArgs e)
    {
        model.Content = Request["jie_1"];
        // An optional Date field replaces the current time; Convert.ToDateTime throws
        // FormatException on text it cannot parse. This local dt hides the DataTable field.
        DateTime dt = DateTime.Now;
        if (!string.IsNullOrEmpty(Request["Date"]))
        {
            dt = Convert.ToDateTime(Request["Date"]);
        }
        model.CreateTime = dt;
        model.Type = 1;
        model.Inputer = buser.GetLogin().UserName;
        model.MID = 0;
        model.ProID = Convert.ToInt32(Request["ID"]);
        model.Title = txtTitle.Text;
        bll.insert(model);
        SqlParameter[] Param = { new SqlParameter("ID", Request["ID"]) };
        bmp.Update("Status=0", "ID=@ID", Param);
        function.JsAlert("添加成功！", "AddPlanInfo.aspx?ID=" + DataConvert.CLng(Request["ID"]));
    }
    /// <summary>
    /// 添加文件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Same optional Date handling as Button2_Click.
        DateTime dt = DateTime.Now;
        if (!string.IsNullOrEmpty(Request["Date"]))
        {
            dt = Convert.ToDateTime(Request["Date"]);
        }
        model.CreateTime = dt;
        model.Type = 11;
        model.Inputer = buser.GetLogin().UserName;
        model.MID = 0;
        model.ProID = Convert.ToInt32(Request["ID"]);
        // The title is the current time's default string with '/', spaces and ':' removed plus a
        // fixed suffix, so its digits follow the server culture's date format.
        model.Title = DateTime.Now.ToString().Replace("/","").Replace(" ","").Replace(":","")+"文件";
        // add_files saves the uploads and returns their relative paths joined by '|'.
        model.Content = add_files();
        bll.insert(model);
        // Unlike the other add handlers, this one leaves the plan's Status alone and targets
        // Default.aspx instead of this page.
        function.JsAlert("添加成功！", "Default.aspx");
    }
    /// <summary>
    /// 设置计划列表的启用状态
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        // CommandArgument is the MisInfo row ID; it is parsed as an int before being concatenated
        // into the filters below.
        int id = Convert.ToInt32(e.CommandArgument);
        DataTable dt = bll.Sel("ID=" + id, "");
        if (e.CommandName == "SetSta")
        {
            // Status 0 becomes 1 and any other value becomes 0, so repeated clicks toggle the row.
            if (Convert.ToInt32(dt.Rows[0]["Status"]) == 0)
            {
                bll.Update("Status=1", "ID=" + id);

                Response.Write("<script>alert('设置成功！！！');location.href='AddPlanInfo.aspx?ID=" + DataConvert.CLng(Request["ID"]) + "';</script>");

            }
            else
            {
                bll.Update("Status=0", "ID=" + id);
                Response.Write("<script>alert('设置成功！！！');location.href='AddPlanInfo.aspx?ID=" + DataConvert.CLng(Request["ID"]) + "';</script>");
            }
        }
        // SetDel removes the row and points the browser at Default.aspx.
        if (e.CommandName == "SetDel")
        {
            bll.Del(id);
            Response.Write("<script>alert('删除成功！！！');location.href='Default.aspx';</script>");
        }
        // Runs after any command, so each item command also sets the plan's Status back to 0.
        SqlParameter[] Param = { new SqlParameter("ID", Request["ID"]) };
        bmp.Update("Status=0", "ID=@ID", Param);
    }
    protected void lbtEditV_Click(object source, System.EventArgs e)
    {
        // Swaps between the read-only title label and the editTit edit area.
        if (lblTitle.Visible)
        {
            lblTitle.Visible = false;
            editTit.Visible = true;
        }
        else
        {
            lblTitle.Visible = true;
            editTit.Visible = false;
        }
    }
    protected void lbtEdit_Click(object source, System.EventArgs e)
    {
        // An empty title leaves the name unchanged, yet the success alert and reload still run.
        if (txtTile.Text != "")
        {
            SqlParameter[] Param = { new SqlParameter("ID", Request["ID"]), new SqlParameter("PlanName", txtTile.Text) };
            // Renaming also resets Status to 0.
            bmp.Update("PlanName=@PlanName ,Status=0", "ID=@ID", Param);
        }
        Response.Write("<script>alert('编辑成功！！！');location.href='AddPlanInfo.aspx?ID=" + DataConvert.CLng(Request["ID"]) + "';</script>");
    }
    protected void lbtSubmit_Click(object source, System.EventArgs e)
    {
        SqlParameter[] Param = { new SqlParameter("ID", Request["ID"]) };
        // Publishing sets Status 1 and writes Version as the loaded value plus one: a plan at
        // version 3 is stored as 4. The number comes from mmp, loaded in Page_Load on this same
        // request.
        bmp.Update("Status=1, Version=" + (mmp.Version + 1), "ID=@ID", Param);
        Response.Write("<script>alert('发布成功！！！');location.href='PlanInfoView.aspx?ID=" + DataConvert.CLng(Request["ID"]) + "';</script>");
    }
    /// <summary>
    /// Maps the plan Type to a label: 1 weekly, 2 monthly, 3 custom; any other value shows the
    /// weekly label.
    /// </summary>
    protected string getType(int type)
    {
        string typeStr = "";
        switch (type)
        {
            case 1: typeStr = "周计划"; break;
            case 2: typeStr = "月计划"; break;
            case 3: typeStr = "自定义计划"; break;
            default: typeStr = "周计划"; break;

        }
        return typeStr;
    }
    /// <summary>
    /// Looks up the department name by structure ID and falls back to a fixed placeholder label
    /// when no row is found.
    /// </summary>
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
        SqlParameter[] Param = { new SqlParameter("ID", DataConvert.CLng(Request["ID"])), new SqlParameter("Inputer", (object)buser.GetLogin().UserName ?? DBNull.Value) };
        // Selects this user's plans with a lower ID, highest first, so row 0 is the immediate
        // predecessor: with IDs 3, 7 and 12 and the page at 7, it yields 3.
        dt = bmp.Sel("ID<@ID And Inputer=@Inputer", "ID desc", Param);
        }
        // With no earlier plan the label text is returned without a link.
        if (dt != null && dt.Rows.Count > 0)
        {
            pagerstr = "<a href='AddPlanInfo.aspx?ID=" + dt.Rows[0]["ID"] + "'>上一个</a>";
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
            SqlParameter[] Param = { new SqlParameter("ID", DataConvert.CLng(Request["ID"])), new SqlParameter("Inputer", (object)buser.GetLogin().UserName ?? DBNull.Value) };
            // Ascending order makes row 0 the next higher ID, 12 when viewing 7 in the same
            // example.
            dt = bmp.Sel("ID>@ID And Inputer=@Inputer", "ID asc", Param);
        }
        if (dt != null && dt.Rows.Count > 0)
        {
            pagerstr = "<a href='AddPlanInfo.aspx?ID=" + dt.Rows[0]["ID"] + "'>下一个</a>";
            return pagerstr;
        }
        else
        {
            return "下一个";
        }
    }
    /// <summary>
    /// 添加附件
    /// </summary>
    /// <returns></returns>
    protected string add_files()
    {
        // Reads every file posted with the request, not only those from one upload control.
        HttpFileCollection hfc = HttpContext.Current.Request.Files;
        string path = "";
        string originalName = "";
        for (int i = 0; i < hfc.Count; i++)
        {
            HttpPostedFile hpf = hfc[i];
            string fileName = System.IO.Path.GetFileName(hpf.FileName);
            // Empty file inputs give an empty name and are skipped.
            if (fileName != String.Empty)
            {
                string fileType = System.IO.Path.GetExtension(fileName);
                // The extension is compared lower-cased against the allowed list.
                if (Array.IndexOf(new string[] { ".txt", ".csv", ".rtf", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".pdf", ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".zip", ".rar", ".7z" }, fileType.ToLower()) < 0)
                {
                    function.Alert("此类文件不能上传！");
                }
                // Files go to a per-user folder under /UploadFiles, created on first use.
                path = Server.MapPath("/UploadFiles/" + buser.GetLogin().UserName + "/我的文档/");
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                try
                {
                    hpf.SaveAs(path + fileName);
                }
                catch
                {
                    function.Alert("文件保存失败！");
                }
                // Paths are stored relative to /UploadFiles with backslashes and joined by '|';
                // files a.pdf and b.png give <user>\我的文档\a.pdf|<user>\我的文档\b.png.
                if (i == 0)
                {
                    originalName = originalName + buser.GetLogin().UserName + "\\我的文档\\" + fileName;
                }
                else
                {
                    originalName = originalName + "|" + buser.GetLogin().UserName + "\\我的文档\\" + fileName;
                }
            }

        }
        return originalName;
    }
}
