<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.ContentKeywords.Add" %>
<form method="post">
<input name="action" />
<input name="Title" />
<input name="ReplaceCount" />
<input name="Type" />
<input name="Url" />
<input name="Target" />
<input type="submit" />
</form>
