<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Menu.Modi" %>
<%=ParentID%>
<%=strParent%>
<%=action%>
<%=ID%>
<%=IsFile%>
<form method="post">
<input name="ID" value="<%: ID %>" />
<input type="hidden" name="action" value="save" />
<input name="title" value="<%: umModel.title %>" />
<input name="pageurl" value="<%: umModel.url %>" />
<input name="isframe" value="<%: umModel.isframe %>" />
<%=UserTypeStr%>
<input type="submit" />
</form>
