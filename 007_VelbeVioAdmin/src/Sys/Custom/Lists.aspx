<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Lists" %>
<%=page%>
<%=action%>
<%=new Web.BLL.Admin.System.Custom().View(Web.UI.Admin.System.SiteInfo.GetPageSize(), UserRoles)%>
<form method="post">
<input name="action" />
<input name="page" />
<input type="submit" />
</form>
