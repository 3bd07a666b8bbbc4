<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Lists" %>
<%=action%>
<%=page%>
<%=GroupID%>
<%=ParentID%>
<%=ItemID%>
<%=SelectID%>
<%=new Web.BLL.Admin.System.Custom_Item().View(GroupID, ParentID, Web.UI.Admin.System.SiteInfo.GetPageSize())%>
<form method="post">
<input name="GroupID" />
<input name="ParentID" />
<input name="SelectID" />
<input name="action" />
<input name="page" />
<input type="submit" />
</form>
