<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Lists_View" %>
<form method="post" onsubmit="var f=this;['DoMainCode','Url'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="DoMainCode" />
<input name="Url" />
<input name="IsDirectLink" />
<input name="LinkUrl" />
<input name="action" />
<input name="AcquisitionContentUrl" />
<input type="submit" />
</form>
