<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Operate_Property" %>
<form method="post">
<input name="modelID" />
<input name="id" />
<input name="Type" />
<input name="wordtype" />
<input name="action" />
<input type="submit" />
</form>
