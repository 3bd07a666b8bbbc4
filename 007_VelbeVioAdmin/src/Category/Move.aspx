<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Move" %>
<%=ClassId%>
<%=cateType%>
<form method="post">
<input name="ClassId" />
<input name="cateType" />
<input name="action" />
<input name="Moveid" />
<input type="submit" />
</form>
