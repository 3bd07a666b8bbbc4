<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Lists_View" %>
<form method="post">
<input name="listid" />
<input name="Type" />
<input name="Content" />
<input name="CssContent" />
<input type="submit" />
</form>
