<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Modi_LoadWord" %>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
