<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Layout.Lists_Search" %>
<form method="post">
<input name="modelID" />
<input name="action" />
<input name="ObjSelect" />
<input type="submit" />
</form>
