<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Field.Add_Where" %>
<form method="post">
<input name="modelID" />
<input name="action" />
<input name="xml" />
<input type="submit" />
</form>
