<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Del_Clear" %>
<form method="post">
<input name="Specialid" />
<input type="submit" />
</form>
