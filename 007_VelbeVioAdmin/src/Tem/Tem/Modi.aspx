<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Modi" %>
<form method="post" onsubmit="var f=this;['Content','title','Label'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="action" />
<input name="id" />
<input name="Content" />
<input name="Css" />
<input name="title" />
<input name="Label" />
<input name="isjs" />
<input name="ListId" />
<input name="objid" />
<input name="read" />
<input type="submit" />
</form>
