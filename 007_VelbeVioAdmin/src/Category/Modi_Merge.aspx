<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Modi_Merge" %>
<%=cateType%>
<form method="post">
<input type="hidden" name="cateType" value="<%: cateType %>" />
<input type="hidden" name="action" value="save" />
<input name="YClassid" />
<input name="MClassid" />
<input type="submit" />
</form>
