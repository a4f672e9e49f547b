<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="MIS_Plan" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>计划</title></head>
<body>
    <p><a href="New.aspx">新建计划</a></p>
    <form action="Selplan.aspx" method="get">
        <select name="type"><option value="1">周计划</option><option value="2">月计划</option><option value="3">自定义</option></select>
        <input name="year" size="4" />年 <input name="month" size="2" />月 第<input name="week" size="1" />周
        <input type="submit" value="查询" />
    </form>
</body>
</html>
