<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Lists" %>
<%=page%>
<%=action%>
<%=IsSetup%>
<%=new Web.UI.Admin.Tem.Mdb().ViewList(IsSetup)%>
<form method="post">
<input name="action" />
<input name="page" />
<input name="IsSetup" />
<input type="submit" />
</form>
