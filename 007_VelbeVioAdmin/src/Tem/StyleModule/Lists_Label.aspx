<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists_Label" %>
<%=objid%>
<%=listid%>
<%=groupclass%>
<%=classlist%>
<%=temclass%>
<%=IsStyleAdd%>
<form method="post">
<input name="listid" />
<input name="objid" />
<input type="submit" />
</form>
