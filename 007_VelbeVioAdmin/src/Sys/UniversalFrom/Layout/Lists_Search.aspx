<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Layout.Lists_Search" %>
<form method="post">
<input name="modelID" />
<input name="action" />
<select name="ObjSelect" multiple="multiple"><%=str%></select>
<select name="ObjSelect" multiple="multiple"><%=strn%></select>
<input type="submit" />
</form>
