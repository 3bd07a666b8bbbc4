<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Lists_Export" %>
<form method="post">
<input name="modelID" />
<input type="submit" />
</form>
