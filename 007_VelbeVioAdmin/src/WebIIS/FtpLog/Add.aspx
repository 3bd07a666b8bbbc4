<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.FtpLog.Add" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
