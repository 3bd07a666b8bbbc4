<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_Module_Css" %>
<form method="post">
<input name="id" />
<input name="TemID" />
<input type="submit" />
</form>
