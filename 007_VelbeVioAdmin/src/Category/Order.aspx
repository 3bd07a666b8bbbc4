<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Order" %>
<form method="post">
<input name="action" />
<input name="Classid" />
<input type="submit" />
</form>
