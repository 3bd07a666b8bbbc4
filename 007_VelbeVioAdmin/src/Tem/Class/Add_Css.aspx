<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Add_Css" %>
<%=action%>
<%=ClassID%>
<form method="post">
<input name="action" />
<input name="ClassID" />
<input name="csscontent" />
<input name="Title" />
<input type="submit" />
</form>
