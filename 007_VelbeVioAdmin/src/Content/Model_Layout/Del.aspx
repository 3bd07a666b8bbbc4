<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Layout.Del" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
