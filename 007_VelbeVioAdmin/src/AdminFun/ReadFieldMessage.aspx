<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.ReadFieldMessage" %>
<form method="post">
<input name="FormName" />
<input name="FieldName" />
<input name="FieldValue" />
<input name="FormQuerystring" />
<input name="FieldID" />
<input name="ModelID" />
<input name="FieldI" />
<input name="otherurl" />
<input name="view" />
<input type="submit" />
</form>
