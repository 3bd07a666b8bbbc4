<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Add_Scheme" %>
<form method="post">
<input name="ParentId" />
<input name="Type" />
<input type="submit" />
</form>
