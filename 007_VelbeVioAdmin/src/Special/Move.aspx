<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Move" %>
<%=SpecialId%>
<form method="post">
<input name="SpecialId" />
<input name="action" />
<input name="FSpecialid" />
<input type="submit" />
</form>
