<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Del" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
