<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Modi_DataBase" %>
<%=mdbname%>
<%=LikeType%>
<%=LikeContent%>
<form method="post">
<input name="action" />
<input name="mdbname" />
<input name="LinkType" />
<input name="LikeContent" />
<input type="submit" />
</form>
