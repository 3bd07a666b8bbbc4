<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Add_One" %>
<form method="post">
<input name="Type" />
<input name="ClassID" />
<input name="AddType" />
<input type="submit" />
</form>
