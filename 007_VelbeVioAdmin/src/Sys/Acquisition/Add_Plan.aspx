<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Add_Plan" %>
<%=ID%>
<%=AutoTaskPlay%>
<%=pageType%>
<%=Export%>
<%=timecontent%>
<%=action%>
<form method="post">
<input type="hidden" name="ID" value="<%: ID %>" />
<input type="hidden" name="action" value="save" />
<input name="AutoTime" value="<%: timecontent %>" />
<input name="export" value="<%: Export %>" />
<input name="pageType" value="<%: pageType %>" />
<input type="submit" />
</form>
