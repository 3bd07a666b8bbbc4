<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Push_SpecialTree" %>
<%=SpecialId%>
<%=Classid%>
<%=ModelId%>
<%=Type%>
<%=cateType%>
<form method="post">
<input name="Type" />
<input name="SpecialId" />
<input name="Classid" />
<input type="submit" />
</form>
