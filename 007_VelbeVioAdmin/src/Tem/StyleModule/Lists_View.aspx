<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists_View" %>
<%=id%>
<%=ylistid%>
<%=listid%>
<%=classid%>
<%=groupclass%>
<%=classlist%>
<%=temclass%>
<%=spid%>
<%=url%>
<form method="post">
<input name="spid" />
<input name="listid" />
<input name="id" />
<input type="submit" />
</form>
