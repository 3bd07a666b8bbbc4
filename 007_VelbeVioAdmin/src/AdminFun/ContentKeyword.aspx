<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.ContentKeyword" %>
<form method="post">
<input type="submit" />
</form>
