<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Modi_DataBase" %>
<%=mdbname%>
<%=LikeContent%>
<form method="post">
<input name="action" />
<input name="mdbname" value="<%: mdbname %>" />
<%=LikeType%>
<input name="LikeContent" value="<%: LikeContent %>" />
<input type="submit" />
</form>
