<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Modiy_Word" %>
<%=action%>
<%=WordList%>
<%=id%>
<form method="post">
<input name="action" />
<input name="id" value="<%: id %>" />
<input name="RowsCount" />
<input name="Title_" />
<input name="Wordname_" />
<input name="Type_" />
<input name="Show_" />
<input name="Search_" />
<input name="Sort_" />
<input name="Get_" />
<input name="colstat_" />
<input name="Property_" />
<input name="IsFullSearch_" />
<input name="IsDefault_" />
<input name="DefaultValue_" />
<input type="submit" />
</form>
