<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Modi" %>
<form method="post">
<input type="hidden" name="ID" value="<%: Base.Fun.Fetch.getpost("ID") %>" />
<input type="hidden" name="action" value="save" />
<input name="Title" />
<input name="DoMainCode" value="<%: AcqModel.DoMainCode %>" />
<input name="Url" />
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
