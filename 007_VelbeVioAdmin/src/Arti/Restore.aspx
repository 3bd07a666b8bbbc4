<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Restore" %>
<form method="post">
<input name="id" />
<input name="classID" />
<input name="FieldID" />
<input name="Type" />
<input type="submit" />
</form>
