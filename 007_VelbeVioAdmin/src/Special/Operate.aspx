<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Operate" %>
<form method="post">
<input name="id" />
<input name="wordtype" />
<input type="submit" />
</form>
