<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Modi_Merge" %>
<%=cateType%>
<form method="post">
<input name="cateType" value="<%: cateType %>" />
<input name="action" />
<input name="YClassid" />
<input name="MClassid" />
<input type="submit" />
</form>
