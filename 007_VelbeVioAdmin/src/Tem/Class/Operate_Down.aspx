<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Operate_Down" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
