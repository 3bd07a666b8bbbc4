<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.ContentKeywords.Del" %>
<form method="post">
<input name="ID" />
<input name="action" />
<input type="submit" />
</form>
