<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Add_all" %>
<%=ParentName%>
<form method="post">
<input name="ParentID" />
<input name="GroupID" />
<input name="action" />
<input name="TitleList" />
<input type="submit" />
</form>
