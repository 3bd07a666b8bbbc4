<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Add" %>
<form method="post" onsubmit="var f=this;['Title','DoMainCode','Url','Acquisition_List','Acquisition_Page','Acquisition_Content','Acquisition_ContentPage'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input type="hidden" name="action" value="save" />
<input name="ID" />
<input name="Title" />
<input name="DoMainCode" />
<input name="Url" />
<input name="IsDirectLink" />
<input name="LinkUrl" />
<input name="OrderBy" />
<input name="Acquisition_List" />
<input name="Acquisition_Page" />
<input name="Acquisition_Content" />
<input name="Acquisition_ContentPage" />
<input type="submit" />
</form>
