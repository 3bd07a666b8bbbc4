<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Log.Del" %>
<%=id%>
<form method="post">
<input name="action" />
<input name="id" />
<input name="FileName" />
<input type="submit" />
</form>
