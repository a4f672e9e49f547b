<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Selplan.aspx.cs" Inherits="MIS_Plan_Selplan" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>查询计划</title></head>
<body>
    <ul>
        <asp:Repeater ID="Repeater1" runat="server">
            <ItemTemplate><li><%# getInfo(Convert.ToInt32(Eval("ID"))) %></li></ItemTemplate>
        </asp:Repeater>
    </ul>
    <a href="Default.aspx">返回</a>
</body>
</html>
