<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WorkFlow.Del" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
