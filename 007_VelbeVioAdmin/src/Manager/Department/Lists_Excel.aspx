<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Department.Lists_Excel" %>
<form method="post">
<input name="ID" />
<input name="Stime" />
<input name="Etime" />
<input name="TableName" />
<input type="submit" />
</form>
