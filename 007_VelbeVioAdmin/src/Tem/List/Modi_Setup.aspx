<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_Setup" %>
<%=action%>
<%=id%>
<%=path%>
<%=Title%>
<%=classid%>
<%=artiid%>
<%=otherform%>
<form method="post">
<input name="action" />
<input name="id" />
<input name="classid" />
<input name="artiid" />
<input name="otherform" />
<input type="submit" />
</form>
