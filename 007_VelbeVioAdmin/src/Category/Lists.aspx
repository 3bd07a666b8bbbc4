<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Lists" %>
<%=IsCreate%>
<%=Html%>
<%=ClassID%>
<%=NoTreeList%>
<%=AddClassID%>
<%=WebPathUrl%>
<%=ArtiIsView%>
<%=ArtiIsAdd%>
<%=ArtiIsDel%>
<%=cateType%>
<form method="post">
<input name="NoTreeList" />
<input name="ClassID" />
<input name="cateType" />
<input type="submit" />
</form>
