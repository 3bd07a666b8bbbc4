<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.ContentKeywords.Lists" %>
<form method="post">
<input name="action" value="grid" />
<input name="title" />
<input name="page" />
<input type="submit" />
</form>
