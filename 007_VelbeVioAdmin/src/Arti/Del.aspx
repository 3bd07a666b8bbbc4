<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Del" %>
<form method="post">
<input name="id" />
<input name="classID" />
<input name="FieldID" />
<input name="action" />
<input name="Type" />
<input type="submit" />
</form>
