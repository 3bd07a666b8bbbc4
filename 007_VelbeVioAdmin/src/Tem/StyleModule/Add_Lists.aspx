<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Add_Lists" %>
<%=page%>
<%=action%>
<%=MdbId%>
<%=MdbName%>
<%=objid%>
<%=iswin%>
<%=new Web.UI.Admin.Tem.StyleModule().ViewList(MdbId)%>
<form method="post">
<input name="page" />
<input name="action" />
<input name="MdbId" />
<input name="iswin" />
<input name="objid" />
<input type="submit" />
</form>
