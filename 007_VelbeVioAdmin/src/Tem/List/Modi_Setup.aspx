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
<input name="id" value="<%: id %>" />
<input name="classid" value="<%: classid %>" />
<input name="artiid" value="<%: artiid %>" />
<input name="otherform" value="<%: otherform %>" />
<input type="submit" />
</form>
