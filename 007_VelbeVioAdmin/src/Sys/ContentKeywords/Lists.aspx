<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.ContentKeywords.Lists" %>
<form method="post" onsubmit="var f=this;['title'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="action" value="grid" />
<input name="title" />
<input name="page" />
<input type="submit" />
</form>
