<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Lists" %>
<%=page%>
<%=action%>
<%=MdbId%>
<%=classid%>
<%=ListIsView%>
<%=new Web.UI.Admin.Tem.Class().ViewList(MdbId)%>
<form method="post">
<input name="action" />
<input name="page" />
<input name="MdbId" />
<input name="classid" />
<input type="submit" />
</form>
