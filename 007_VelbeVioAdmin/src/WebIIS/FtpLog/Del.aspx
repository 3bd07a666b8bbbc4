<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.FtpLog.Del" %>
<form method="post">
<input name="ID" />
<input type="submit" />
</form>
