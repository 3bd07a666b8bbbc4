<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Modi_Css" %>
<%=action%>
<%=csscontent%>
<%=ClassID%>
<%=FileName%>
<%=Title%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="ClassID" value="<%: ClassID %>" />
<input type="hidden" name="FileName" value="<%: FileName %>" />
<textarea name="csscontent"><%: csscontent %></textarea>
<input name="Title" value="<%: Title %>" />
<input type="submit" />
</form>
