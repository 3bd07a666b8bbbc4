<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Sort.Del" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
