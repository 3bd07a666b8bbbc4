<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Add" %>
<%=action%>
<%=IsSetup%>
<form method="post">
<input name="action" />
<input name="Title" />
<input name="SqlLink" />
<input name="MdbName" />
<input name="ShortName" />
<input name="IsSetup" />
<input type="submit" />
</form>
