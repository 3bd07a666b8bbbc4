<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Push_CategoryTree" %>
<%=ClassId%>
<%=AllClassid%>
<%=ModelId%>
<%=cateType%>
<form method="post">
<input name="ClassId" />
<input name="Type" />
<input name="AllClassid" />
<input type="submit" />
</form>
