<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Lists_IsExist" %>
<form method="post" onsubmit="var f=this;['Title'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="Type" />
<input name="Title" />
<input name="modelID" />
<input name="FormName" />
<input name="ClassID" />
<input type="submit" />
</form>
