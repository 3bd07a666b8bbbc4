<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Modi" %>
<form method="post" onsubmit="var f=this;['Title','DoMainCode','Url','Acquisition_List','Acquisition_Page','Acquisition_Content','Acquisition_ContentPage'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input type="hidden" name="ID" value="<%: Base.Fun.Fetch.getpost("ID") %>" />
<input type="hidden" name="action" value="save" />
<input name="Title" value="<%: AcqModel.Title %>" />
<input name="DoMainCode" value="<%: AcqModel.DoMainCode %>" />
<input name="Url" value="<%: AcqModel.Url %>" />
<input name="IsDirectLink" value="<%: AcqModel.IsDirectLink %>" />
<input name="LinkUrl" value="<%: AcqModel.LinkUrl %>" />
<input name="OrderBy" value="<%: AcqModel.OrderBy %>" />
<input name="Type" value="1" />
<input name="Acquisition_List" />
<input name="Acquisition_Page" />
<input name="Acquisition_Content" />
<input name="Acquisition_ContentPage" />
<input type="submit" />
</form>
