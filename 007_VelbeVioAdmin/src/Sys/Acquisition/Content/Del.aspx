<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Content.Del" %>
<form method="post">
<input name="ID" />
<input name="AcqID" />
<input name="action" />
<input type="submit" />
</form>
