<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Lists_Css" %>
<form method="post">
<input name="Type" />
<input name="listid" />
<input name="IEtype" />
<input type="submit" />
</form>
