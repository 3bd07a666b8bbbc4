<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Recycle" %>
<%=action%>
<%=page%>
<%=Type%>
<%=ArtiID%>
<%=ModelID%>
<%=tableName%>
<%=Web.UI.Admin.Arti.ShowPageLists(classID, true, Type, "", ArtiID, sortname, sortorder, ref page, ref tableName)%>
<form method="post">
<%=SearchStr%>
<input name="classID" />
<input name="ArtiID" />
<input name="NoTreeList" />
<input name="Type" />
<input name="page" />
<input name="action" />
<input name="sortname" />
<input name="sortorder" />
<input type="submit" />
</form>
