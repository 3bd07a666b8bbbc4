<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Operate" %>
<%=action%>
<%=FieldType%>
<%=Type%>
<%=ClassID%>
<%=IsAlone%>
<%=IsExpand%>
<form method="post">
<input name="FieldType" />
<input name="Type" />
<input name="ClassID" />
<input name="action" />
<input name="IsAlone" />
<input name="IsExpand" />
<input name="AdminAction" />
<input name="View" />
<input type="submit" />
</form>
