<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Add_Down" %>
<form method="post">
<input name="MdbId" />
<input name="action" />
<input name="Dir" />
<input name="iswin" />
<input name="objid" />
<input name="create" />
<input name="newcreate" />
<input type="submit" />
</form>
