<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Modi_Relation" %>
<%=action%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%: id %>" />
<%=WordList%>
<input name="WordId" />
<input name="MdbID" />
<input name="RelationWordId" />
<input name="RelationIsJoin" />
<input type="submit" />
</form>
