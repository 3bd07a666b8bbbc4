<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Lists_Option" %>
<form method="post">
<input name="id" />
<input name="temId" />
<input name="ListType" />
<input type="submit" />
</form>
