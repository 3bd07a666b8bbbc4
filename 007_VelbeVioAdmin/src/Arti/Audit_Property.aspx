<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Audit_Property" %>
<form method="post">
<input name="classid" />
<input name="id" />
<input name="Type" />
<input name="wordtype" />
<input name="FieldID" />
<input name="action" />
<input type="submit" />
</form>
