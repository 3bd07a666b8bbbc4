<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Add_System" %>
<form method="post">
<input name="action" />
<input name="RowsCount" />
<input name="Title_" />
<input name="Word_" />
<input type="submit" />
</form>
