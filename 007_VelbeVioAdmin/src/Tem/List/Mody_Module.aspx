<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modiy_Module" %>
<%=id%>
<%=Html%>
<form method="post">
<input name="listid" />
<input name="action" />
<input name="winview" />
<input name="htmlcontent" />
<input type="submit" />
</form>
