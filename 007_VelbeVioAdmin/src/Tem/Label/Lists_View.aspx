<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Label.Lists_View" %>
<form method="post">
<input name="ListObj" />
<input name="NavigateObj" />
<input name="SeoObj" />
<input name="IfObj" />
<input name="ForObj" />
<input name="ORObj" />
<input type="submit" />
</form>
