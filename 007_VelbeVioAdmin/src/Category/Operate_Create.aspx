<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Operate_Create" %>
<%=Type%>
<%=cateType%>
<form method="post">
<input name="Type" />
<input name="ClassID" />
<input name="cateType" />
<input type="submit" />
</form>
