<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Lists_Log" %>
<%=page%>
<%=action%>
<%=MdbName%>
<table><%=Web.UI.Admin.System.DataBase.DataBakList(MdbName, IsAdd, IsModi, IsDel, IsOperate)%></table>
<form method="post">
<input name="MdbName" />
<input name="page" />
<input name="action" />
<input type="submit" />
</form>
