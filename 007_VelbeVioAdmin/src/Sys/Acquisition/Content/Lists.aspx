<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Content.Lists" %>
<%=IsExist%>
<%=action%>
<%=AcqID%>
<%=new Web.BLL.Admin.System.Acquisition_Content().View(Web.UI.Admin.System.SiteInfo.GetPageSize(), AcqID)%>
<form method="post">
<input name="action" />
<input name="AcqID" />
<input type="submit" />
</form>
