<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Del" %>
<form method="post">
<input name="id" />
<input name="FieldType" />
<input name="Type" />
<input name="ClassID" />
<input name="ObjName" />
<input name="View" />
<input type="submit" />
</form>
