<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.FtpLog.Lists_View" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
