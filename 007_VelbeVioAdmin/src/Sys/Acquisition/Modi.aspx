<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Modi" %>
<form method="post">
<input name="ID" />
<input name="action" />
<input name="Title" />
<input name="DoMainCode" />
<input name="Url" />
<input name="IsDirectLink" />
<input name="LinkUrl" />
<input name="OrderBy" />
<input name="Type" />
<input name="Acquisition_List" />
<input name="Acquisition_Page" />
<input name="Acquisition_Content" />
<input name="Acquisition_ContentPage" />
<input type="submit" />
</form>
