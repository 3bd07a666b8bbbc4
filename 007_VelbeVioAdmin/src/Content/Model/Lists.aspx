<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Lists" %>
<%=page%>
<%=action%>
<%=type%>
<%=FieldIsView%>
<%=SortIsView%>
<%=LayoutIsView%>
<%=modelID%>
<%=new Web.UI.Admin.Content.Model().ShowPageLists((Web.Model.Admin.Content.Model.TypeEnum)int.Parse(type))%>
<form method="post">
<input name="action" />
<input name="type" />
<input name="page" />
<input name="modelID" />
<input type="submit" />
</form>
