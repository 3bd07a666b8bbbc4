<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.HouTaiRun" %>
<%=str%>
<form method="post" onsubmit="var f=this;['FileName'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="action" />
<input name="FileName" />
<input type="submit" />
</form>
