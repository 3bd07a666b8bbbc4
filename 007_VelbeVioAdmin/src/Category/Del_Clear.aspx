<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Del_Clear" %>
<form method="post">
<input name="Classid" />
<input type="submit" />
</form>
