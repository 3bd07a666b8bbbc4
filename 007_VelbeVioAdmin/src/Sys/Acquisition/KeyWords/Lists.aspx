<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.KeyWords.Lists" %>
<%=action%>
<%=Web.UI.Admin.System.Acquisition_KeyWord.View()%>
<form method="post">
<input name="action" />
<input name="oldtitle" />
<input name="newtitle" />
<input type="submit" />
</form>
