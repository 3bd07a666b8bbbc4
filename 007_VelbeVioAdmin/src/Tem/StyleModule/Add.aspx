<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Add" %>
<form method="post" onsubmit="var f=this;['title','itemhtml','alter','Footer','Header','Separ','NoItem','css1'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="action" />
<input name="id" />
<input name="spid" />
<input name="yid" />
<input name="ySpid" />
<input name="title" />
<input name="SpView" />
<input name="itemhtml" />
<input name="alter" />
<input name="Footer" />
<input name="Header" />
<input name="Separ" />
<input name="NoItem" />
<input name="listid" />
<input name="Mdbid" />
<input name="istem" />
<input name="css1" />
<input type="submit" />
</form>
