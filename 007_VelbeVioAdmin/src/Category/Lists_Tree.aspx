<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Lists_Tree" %>
<%=ClassId%>
<%=AllClassid%>
<%=ModeiId%>
<table><%=new Web.UI.Admin.Category().PassCheckBoxView(0, AllClassid, ModeiId, true)%></table>
<form method="post">
<input name="ClassId" />
<input name="Type" />
<input name="AllClassid" />
<input type="submit" />
</form>
