<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Del_Css" %>
<form method="post">
<input name="id" />
<input name="ClassID" />
<input type="submit" />
</form>
