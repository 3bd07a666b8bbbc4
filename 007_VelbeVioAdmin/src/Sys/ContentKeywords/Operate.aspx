<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.ContentKeywords.Operate" %>
<form method="post">
<input name="ID" />
<input type="submit" />
</form>
