<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Recycle" %>
<%=action%>
<%=page%>
<%=SearchStr%>
<%=Type%>
<%=ArtiID%>
<%=ModelID%>
<%=tableName%>
<form method="post">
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
