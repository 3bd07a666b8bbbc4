<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Plus.ContentKeywords.Default" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
