<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Modi_Move" %>
<%=Action%>
<%=ClassId%>
<%=ModelId%>
<%=Move%>
<%=cateType%>
<form method="post">
<input name="action" />
<input name="ClassId" value="<%: ClassId %>" />
<input name="ModelId" value="<%: ModelId %>" />
<input name="Move" value="<%: Move %>" />
<input name="Type" />
<input name="Id" />
<input name="AddSpecialid" />
<input name="AddClassId" />
<input type="submit" />
</form>
