<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup_Restore" %>
<%=FileStr%>
<form method="post">
<input name="MdbName" />
<input type="submit" />
</form>
