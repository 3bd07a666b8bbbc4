<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Lists_View" %>
<form method="post">
<input name="FieldType" />
<input name="Type" />
<input name="ClassID" />
<input name="idName" />
<input name="ObjName" />
<input name="View" />
<input type="submit" />
</form>
