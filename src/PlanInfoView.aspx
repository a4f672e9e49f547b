<%@ Page Language="C#" AutoEventWireup="true" CodeFile="PlanInfoView.aspx.cs" Inherits="MIS_Plan_PlanInfoView" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>查看计划</title></head>
<body>
    <form id="form1" runat="server">
        <h2><asp:Label ID="lblTitle" runat="server" /> <asp:LinkButton ID="lbtEditV" runat="server" Text="编辑" OnClick="lbtEditV_Click" /></h2>
        <p>开始 <asp:Label ID="lblStartTime" runat="server" /> 结束 <asp:Label ID="lblEndTime" runat="server" /> 修改 <asp:Label ID="lblEditTime" runat="server" /></p>
        <p><asp:Label ID="lblType" runat="server" /> <asp:Label ID="lblInputer" runat="server" /> <asp:Label ID="lblDepart" runat="server" /> 版本 <asp:Label ID="lblVersion" runat="server" /></p>
        <h3>日计划</h3>
        <asp:Repeater ID="Repeater1" runat="server">
            <ItemTemplate><p><%# HttpUtility.HtmlEncode(Eval("Title")) %>: <%# HttpUtility.HtmlEncode(Eval("Content")) %></p></ItemTemplate>
        </asp:Repeater>
        <h3>小结</h3>
        <asp:Repeater ID="Repeater2" runat="server">
            <ItemTemplate><p><%# Eval("CreateTime") %>: <%# HttpUtility.HtmlEncode(Eval("Content")) %></p></ItemTemplate>
        </asp:Repeater>
        <p><asp:Label ID="lblPre" runat="server" /> <asp:Label ID="lblNext" runat="server" /></p>
    </form>
</body>
</html>
