<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.ReadFieldMessage" %>
<form method="post" onsubmit="var f=this;['FormName','FieldName','FieldValue','FormQuerystring','FieldID','ModelID'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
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
