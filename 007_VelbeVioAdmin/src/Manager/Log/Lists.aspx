<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Log.Lists" %>
<%=LogList%>
<form method="post">
<input name="Name" />
<input name="TableName" />
<input name="Stime" />
<input name="StimeH" />
<input name="Etime" />
<input name="EtimeH" />
<input type="submit" />
</form>
