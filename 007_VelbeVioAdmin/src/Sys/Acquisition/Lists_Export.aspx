<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Lists_Export" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
