<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Del" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
