<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Add" %>
<form method="post" onsubmit="var f=this;['Content','title','Label'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="id" />
<input name="action" />
<input name="Content" />
<input name="Css" />
<input name="title" />
<input name="Label" />
<input name="isjs" />
<input name="ListId" />
<input type="submit" />
</form>
