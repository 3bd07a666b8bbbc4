<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Add_FastScheme" %>
<form method="post">
<input name="ParentID" />
<input type="submit" />
</form>
