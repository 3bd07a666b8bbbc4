<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Operate" %>
<%=str%>
<%=id%>
<%=classID%>
<%=Type%>
<form method="post">
<input name="id" />
<input name="classid" />
<input name="action" />
<input name="Type" />
<input type="submit" />
</form>
