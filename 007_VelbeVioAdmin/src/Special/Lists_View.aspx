<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Lists_View" %>
<form method="post">
<input name="parentid" />
<input name="action" />
<input name="Name" />
<input name="Specialid" />
<input name="Type" />
<input name="ModelId" />
<input name="select" />
<input name="PassType" />
<input type="submit" />
</form>
