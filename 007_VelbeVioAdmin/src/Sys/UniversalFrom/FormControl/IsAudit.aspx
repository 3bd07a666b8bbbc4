<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.FormControl.IsAudit" %>
<form method="post">
<input name="modelID" />
<input name="id" />
<input name="wordtype" />
<input type="submit" />
</form>
