<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.TemResolve.Default" %>
<form method="post">
<input name="view" />
<input name="TemPresolveId" />
<input name="TemID" />
<input name="charset" />
<input name="publicvar" />
<input name="otherurl" />
<input name="page" />
<input name="ObjI" />
<input name="isajax" />
<input name="viewdivname" />
<input type="submit" />
</form>
