<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Lists" %>
<%=MoreString%>
<%=action%>
<%=sortname%>
<%=TabA%>
<%=Type%>
<%=PageSize%>
<%=UploadUrl%>
<%=Web.UI.Admin.Arti.ShowModelLists(modelID, false, Type, sortname, sortorder, ref page)%>
<form method="post">
<%=SearchStr%>
<input name="modelID" />
<input name="Type" />
<input name="page" />
<input name="action" />
<input name="sortname" />
<input name="sortorder" />
<input type="submit" />
</form>
