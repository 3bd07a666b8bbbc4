<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Del" %>
<form method="post">
<input name="id" />
<input name="ModelID" />
<input type="submit" />
</form>
