<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.SiteInfo.Modi_Js" %>
<%=Content%>
<%=action%>
<form method="post">
<input type="hidden" name="action" value="save" />
<textarea name="JsContent"><%: Content %></textarea>
<input type="submit" />
</form>
