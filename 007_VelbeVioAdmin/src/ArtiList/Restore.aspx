<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Restore" %>
<form method="post">
<input name="id" />
<input name="modelID" />
<input name="Type" />
<input type="submit" />
</form>
