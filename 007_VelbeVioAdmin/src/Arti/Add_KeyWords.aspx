<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Add_KeyWords" %>
<form method="post">
<input name="Type" />
<input name="ClassID" />
<input name="ID" />
<input name="Page" />
<input type="submit" />
</form>
