<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Lists_Crawl" %>
<form method="post">
<input name="ID" />
<input name="action" />
<input type="submit" />
</form>
