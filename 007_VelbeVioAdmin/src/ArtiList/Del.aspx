<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Del" %>
<form method="post">
<input name="id" />
<input name="modelID" />
<input name="action" />
<input name="Type" />
<input type="submit" />
</form>
