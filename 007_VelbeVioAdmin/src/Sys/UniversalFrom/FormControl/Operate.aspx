<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.FormControl.Operate" %>
<form method="post">
<input name="modelID" />
<input name="id" />
<input name="FieldID" />
<input type="submit" />
</form>
