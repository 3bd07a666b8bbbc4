<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Add_KeyWords" %>
<form method="post">
<input name="Type" />
<input name="ModelID" />
<input name="ID" />
<input name="Page" />
<input type="submit" />
</form>
