<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Modi_DataBase" %>
<%=mdbname%>
<%=LikeContent%>
<form method="post">
<input name="action" />
<input name="mdbname" />
<%=LikeType%>
<input name="LikeContent" />
<input type="submit" />
</form>
