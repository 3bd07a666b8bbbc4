<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Lists_View" %>
<form method="post">
<input name="DoMainCode" />
<input name="Url" />
<input name="IsDirectLink" />
<input name="LinkUrl" />
<input name="action" />
<input name="AcquisitionContentUrl" />
<input type="submit" />
</form>
