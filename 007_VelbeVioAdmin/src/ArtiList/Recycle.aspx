<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Recycle" %>
<%=action%>
<%=page%>
<%=sortname%>
<%=sortorder%>
<%=TabA%>
<%=Type%>
<%=modelID%>
<%=PageSize%>
<%=UploadUrl%>
<%=UploadWebUrl%>
<%=Web.UI.Admin.Arti.ShowModelLists(modelID, true, Type, sortname, sortorder, ref page)%>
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
