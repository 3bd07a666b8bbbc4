<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.KeyWords.Add" %>
<form method="post">
<input name="action" />
<input name="OldTitle" />
<input name="NewTitle" />
<input name="OrderID" />
<input type="submit" />
</form>
