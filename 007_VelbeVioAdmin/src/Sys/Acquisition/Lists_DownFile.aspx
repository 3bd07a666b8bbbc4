<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Lists_DownFile" %>
<form method="post">
<input name="FileName" />
<input name="FileUrl" />
<input type="submit" />
</form>
