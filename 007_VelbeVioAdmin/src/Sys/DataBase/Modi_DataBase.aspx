<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Modi_DataBase" %>
<%=mdbname%>
<%=LikeContent%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="mdbname" value="<%: mdbname %>" />
<%=LikeType%>
<input name="LikeContent" value="<%: LikeContent %>" />
<input type="submit" />
</form>
