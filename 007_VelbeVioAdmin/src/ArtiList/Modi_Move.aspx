<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Modi_Move" %>
<%=Action%>
<%=ClassId%>
<%=ModelId%>
<%=Move%>
<%=cateType%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="ClassId" value="<%: ClassId %>" />
<input type="hidden" name="ModelId" value="<%: ModelId %>" />
<input type="hidden" name="Move" value="<%: Move %>" />
<input type="hidden" name="Type" value="<%: Base.Fun.Fetch.getpost("Type") %>" />
<input type="hidden" name="Id" value="<%: Base.Fun.Fetch.getpost("Id") %>" />
<input name="AddSpecialid" />
<input name="AddClassId" />
<input type="submit" />
</form>
