<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Operate" %>
<form method="post">
<input name="action" />
<input name="Classid" />
<input name="wordtype" />
<input type="submit" />
</form>
