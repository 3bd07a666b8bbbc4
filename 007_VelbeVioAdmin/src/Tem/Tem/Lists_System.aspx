<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Lists_System" %>
<form method="post">
<input name="action" />
<input name="TagName" />
<input name="ClassName" />
<input name="objid" />
<input type="submit" />
</form>
