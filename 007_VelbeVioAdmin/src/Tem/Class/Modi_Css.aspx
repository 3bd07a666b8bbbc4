<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Modi_Css" %>
<%=action%>
<%=csscontent%>
<%=ClassID%>
<%=FileName%>
<%=Title%>
<form method="post">
<input name="action" />
<input name="ClassID" value="<%: ClassID %>" />
<input name="FileName" value="<%: FileName %>" />
<input name="csscontent" value="<%: csscontent %>" />
<input name="Title" value="<%: Title %>" />
<input type="submit" />
</form>
