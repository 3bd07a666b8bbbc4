<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Operate" %>
<form method="post">
<input name="id" />
<input name="ModelID" />
<input name="action" />
<input type="submit" />
</form>
