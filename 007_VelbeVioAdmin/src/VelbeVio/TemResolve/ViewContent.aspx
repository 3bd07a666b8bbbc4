<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.TemResolve.ViewContent" %>
<form method="post">
<input name="Url" />
<input name="Type" />
<input name="ClassID" />
<input name="ModelID" />
<input name="ID" />
<input name="TemID" />
<input name="action" />
<input name="IsList" />
<input type="submit" />
</form>
