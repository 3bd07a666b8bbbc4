<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Arti_Format" %>
<form method="post">
<input name="Type" />
<input name="ClassID" />
<input name="ID" />
<input name="Page" />
<input type="submit" />
</form>
