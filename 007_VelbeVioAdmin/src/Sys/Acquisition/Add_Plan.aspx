<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Add_Plan" %>
<%=ID%>
<%=AutoTaskPlay%>
<%=pageType%>
<%=Export%>
<%=timecontent%>
<%=action%>
<form method="post">
<input name="ID" />
<input name="action" />
<input name="AutoTime" />
<input name="export" />
<input name="pageType" />
<input type="submit" />
</form>
