<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Operate_Visible" %>
<form method="post">
<input name="ListType" />
<input name="classid" />
<input name="FieldID" />
<input name="Type" />
<input name="action" />
<input name="value" />
<input name="sortname" />
<input name="sortorder" />
<input name="width" />
<input type="submit" />
</form>
