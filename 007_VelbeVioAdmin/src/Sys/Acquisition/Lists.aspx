<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Lists" %>
<%=action%>
<%=page%>
<%=acqID%>
<%=new Web.UI.Admin.System.Acquisition().View()%>
<form method="post">
<input name="action" />
<input name="page" />
<input name="acqID" />
<input type="submit" />
</form>
