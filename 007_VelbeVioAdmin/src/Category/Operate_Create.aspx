<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Operate_Create" %>
<form method="post" action="../AdminFun/CreateHtml.aspx">
<input name="action" value="<%:Type%>" />
<input name="classid" value="<%:ClassID%>" />
<input name="specialid" value="<%:ClassID%>" />
<input name="ClassType" value="<%=cateType%>" />
<input type="submit" />
</form>
