<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.List_View" %>
<form method="post">
<input name="yid" />
<input name="Listid" />
<input name="objid" />
<input type="submit" />
</form>
