<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Menu.Modi" %>
<%=ParentID%>
<%=strParent%>
<%=action%>
<%=ID%>
<%=IsFile%>
<form method="post">
<input name="ID" value="<%: ID %>" />
<input name="action" />
<input name="title" />
<input name="pageurl" />
<input name="isframe" />
<%=UserTypeStr%>
<input type="submit" />
</form>
