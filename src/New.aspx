<%@ Page Language="C#" AutoEventWireup="true" CodeFile="New.aspx.cs" Inherits="MIS_Plan_New" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>新建计划</title></head>
<body>
    <form id="form1" runat="server">
        <p>标题 <asp:TextBox ID="TextTitle" runat="server" /></p>
        <p><input type="radio" name="types" value="1" checked="checked" />周计划
            <input type="radio" name="types" value="2" />月计划
            <input type="radio" name="types" value="3" />自定义</p>
        <p>开始 <asp:TextBox ID="TextStartDate" runat="server" /> 结束 <asp:TextBox ID="TextEndDate" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    </form>
</body>
</html>
