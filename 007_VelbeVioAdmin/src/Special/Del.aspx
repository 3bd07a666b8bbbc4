<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Del" %>
<form method="post">
<input name="SpecialId" />
<input type="submit" />
</form>
