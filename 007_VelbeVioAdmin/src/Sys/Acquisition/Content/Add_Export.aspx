<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Content.Add_Export" %>
<form method="post">
<input name="id" />
<input name="action" />
<input type="submit" />
</form>
