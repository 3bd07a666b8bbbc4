<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Lists_IsExist" %>
<form method="post">
<input name="Type" />
<input name="Title" />
<input name="modelID" />
<input name="FormName" />
<input name="ClassID" />
<input type="submit" />
</form>
