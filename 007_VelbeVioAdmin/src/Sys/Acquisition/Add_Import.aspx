<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Add_Import" %>
<form method="post">
<input name="action" />
<input name="fileUrl" />
<input type="submit" />
</form>
