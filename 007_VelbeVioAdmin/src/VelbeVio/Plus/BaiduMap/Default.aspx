<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Plus.BaiduMap.Default" %>
<%=zoom%>
<%=width%>
<%=height%>
<%=saddr%>
<%=ll%>
<form method="post">
<input name="zoom" />
<input name="width" />
<input name="height" />
<input name="saddr" />
<input name="ll" />
<input type="submit" />
</form>
