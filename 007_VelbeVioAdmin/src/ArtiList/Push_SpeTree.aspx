<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Push_SpeTree" %>
<%=Action%>
<%=ClassId%>
<%=ModelId%>
<%=cateType%>
<form method="post">
<input name="action" />
<input name="ClassId" />
<input name="ModelId" />
<input name="Type" />
<input name="Id" />
<input name="AddClassId" />
<input name="AddSpecialid" />
<input type="submit" />
</form>
