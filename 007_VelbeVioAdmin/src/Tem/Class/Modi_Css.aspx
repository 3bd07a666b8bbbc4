<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Modi_Css" %>
<%=action%>
<%=csscontent%>
<%=ClassID%>
<%=FileName%>
<%=Title%>
<form method="post">
<input name="action" />
<input name="ClassID" />
<input name="FileName" />
<input name="csscontent" />
<input name="Title" />
<input type="submit" />
</form>
