<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Add" %>
<form method="post">
<input name="id" />
<input name="action" />
<input name="Content" />
<input name="Css" />
<input name="title" />
<input name="Label" />
<input name="isjs" />
<input name="ListId" />
<input type="submit" />
</form>
