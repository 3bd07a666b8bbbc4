<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_SqlTime" %>
<form method="post">
<input name="listid" />
<input name="WebGetValue" />
<input type="submit" />
</form>
