<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_Setup" %>
<%=action%>
<%=id%>
<%=path%>
<%=Title%>
<%=classid%>
<%=artiid%>
<%=otherform%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%: id %>" />
<input name="classid" value="<%: classid %>" />
<input name="artiid" value="<%: artiid %>" />
<input name="otherform" value="<%: otherform %>" />
<input type="submit" />
</form>
