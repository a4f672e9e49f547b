<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AddPlanInfo.aspx.cs" Inherits="MIS_Plan_AddPlanInfo" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑计划</title></head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <h2><asp:Label ID="lblTitle" runat="server" />
            <asp:Panel ID="editTit" runat="server"><asp:TextBox ID="txtTile" runat="server" /> <asp:LinkButton ID="lbtEdit" runat="server" Text="保存" OnClick="lbtEdit_Click" /></asp:Panel>
            <asp:LinkButton ID="lbtEditV" runat="server" Text="修改标题" OnClick="lbtEditV_Click" /></h2>
        <p>开始 <asp:Label ID="lblStartTime" runat="server" /> 结束 <asp:Label ID="lblEndTime" runat="server" /> 修改 <asp:Label ID="lblEditTime" runat="server" /></p>
        <p><asp:Label ID="lblType" runat="server" /> <asp:Label ID="lblInputer" runat="server" /> <asp:Label ID="lblDepart" runat="server" /> 版本 <asp:Label ID="lblVersion" runat="server" /></p>
        <h3>日计划</h3>
        <asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Repeater1_ItemCommand">
            <ItemTemplate><p><%# HttpUtility.HtmlEncode(Eval("Title")) %>: <%# HttpUtility.HtmlEncode(Eval("Content")) %>
                <asp:LinkButton runat="server" CommandName="SetSta" CommandArgument='<%# Eval("ID") %>' Text='<%# Eval("Status").ToString() == "1" ? "停用" : "启用" %>' />
                <asp:LinkButton runat="server" CommandName="SetDel" CommandArgument='<%# Eval("ID") %>' Text="删除" /></p></ItemTemplate>
        </asp:Repeater>
        <p>标题 <asp:TextBox ID="txtTitle" runat="server" /> <textarea name="log_1"></textarea> <asp:Button ID="Button1" runat="server" Text="添加日计划" OnClick="Button1_Click" /></p>
        <h3>小结</h3>
        <asp:Repeater ID="Repeater2" runat="server">
            <ItemTemplate><p><%# Eval("CreateTime") %>: <%# HttpUtility.HtmlEncode(Eval("Content")) %></p></ItemTemplate>
        </asp:Repeater>
        <p><textarea name="jie_1"></textarea> 日期 <input name="Date" /> <asp:Button ID="Button2" runat="server" Text="添加小结" OnClick="Button2_Click" /></p>
        <h3>文件</h3>
        <asp:Repeater ID="Repeater3" runat="server">
            <ItemTemplate><p><%# HttpUtility.HtmlEncode(Eval("Title")) %>: <%# HttpUtility.HtmlEncode(Eval("Content")) %></p></ItemTemplate>
        </asp:Repeater>
        <p><input type="file" name="file1" /> <input type="file" name="file2" /> <asp:Button ID="Button3" runat="server" Text="上传" OnClick="Button3_Click" /></p>
        <p><asp:Label ID="lblPre" runat="server" /> <asp:Label ID="lblNext" runat="server" /> <asp:LinkButton ID="lbtSubmit" runat="server" Text="发布" OnClick="lbtSubmit_Click" /></p>
    </form>
</body>
</html>
