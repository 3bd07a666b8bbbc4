<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Lists_Category" %>
<form method="post">
<input name="ClassID" />
<input name="YClassID" />
<input name="ModelID" />
<input type="submit" />
</form>
