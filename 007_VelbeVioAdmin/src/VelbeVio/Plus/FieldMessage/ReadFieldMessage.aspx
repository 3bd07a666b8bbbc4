<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Plus.FieldMessage.ReadFieldMessage" %>
<form method="post">
<input name="FormName" />
<input name="FieldName" />
<input name="FieldValue" />
<input name="FormQuerystring" />
<input name="FieldID" />
<input name="ModelID" />
<input name="otherurl" />
<input name="FieldI" />
<input name="view" />
<input type="submit" />
</form>
