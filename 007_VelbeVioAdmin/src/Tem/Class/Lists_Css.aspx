<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Lists_Css" %>
<%=action%>
<%=ClassID%>
<%=TableName%>
<%=new Web.UI.Admin.Tem.Class().ViewCssList(ClassID)%>
<form method="post">
<input name="action" />
<input name="ID" />
<input type="submit" />
</form>
