<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.SiteInfo.Modi_Js" %>
<%=Content%>
<%=action%>
<form method="post">
<input name="action" />
<input name="JsContent" />
<input type="submit" />
</form>
