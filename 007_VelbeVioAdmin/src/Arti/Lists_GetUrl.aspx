<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Lists_GetUrl" %>
<form method="post">
<input name="ClassID" />
<input name="Type" />
<input type="submit" />
</form>
