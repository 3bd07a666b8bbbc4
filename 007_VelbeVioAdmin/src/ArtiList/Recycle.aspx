<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Recycle" %>
<%=action%>
<%=page%>
<%=SearchStr%>
<%=sortname%>
<%=sortorder%>
<%=TabA%>
<%=Type%>
<%=modelID%>
<%=PageSize%>
<%=UploadUrl%>
<%=UploadWebUrl%>
<form method="post">
<input name="modelID" />
<input name="Type" />
<input name="page" />
<input name="action" />
<input name="sortname" />
<input name="sortorder" />
<input type="submit" />
</form>
