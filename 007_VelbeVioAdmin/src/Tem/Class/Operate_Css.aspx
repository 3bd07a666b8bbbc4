<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Operate_Css" %>
<form method="post">
<input name="FileName" />
<input name="ClassID" />
<input type="submit" />
</form>
