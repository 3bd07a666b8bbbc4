<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Lists_Nav" %>
<form method="post">
<input name="Path" />
<input type="submit" />
</form>
