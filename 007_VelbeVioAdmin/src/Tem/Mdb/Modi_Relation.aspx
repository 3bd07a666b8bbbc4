<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Modi_Relation" %>
<%=action%>
<%=WordList%>
<%=id%>
<form method="post">
<input name="action" />
<input name="id" value="<%: id %>" />
<input name="WordId" />
<input name="MdbID" />
<input name="RelationWordId" />
<input name="RelationIsJoin" />
<input type="submit" />
</form>
