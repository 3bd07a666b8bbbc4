<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Lists" %>
<%=Type%>
<%=ClassID%>
<%=FieldType%>
<%=ClassName%>
<%=action%>
<%=ObjName%>
<%=View%>
<%=idName%>
<%=page%>
<%=Web.UI.Admin.ArtiFun.Info.View(FieldType, Type, ClassID)%>
<form method="post">
<input name="action" />
<input name="FieldType" />
<input name="Type" />
<input name="ClassID" />
<input name="idName" />
<input name="ClassName" />
<input name="ObjName" />
<input name="View" />
<input name="Title" />
<input name="page" />
<input type="submit" />
</form>
