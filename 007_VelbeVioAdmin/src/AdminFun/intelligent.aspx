<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.intelligent" %>
<form method="post">
<input name="FieldID" />
<input name="ModelID" />
<input name="q" />
<input name="v" />
<input type="submit" />
</form>
