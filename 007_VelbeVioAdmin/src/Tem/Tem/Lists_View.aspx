<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Lists_View" %>
<%=id%>
<%=classid%>
<%=groupclass%>
<%=classlist%>
<%=temclass%>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
