<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Menu.Modi" %>
<%=UserTypeStr%>
<%=ParentID%>
<%=strParent%>
<%=action%>
<%=ID%>
<%=IsFile%>
<form method="post">
<input name="ID" />
<input name="action" />
<input name="title" />
<input name="pageurl" />
<input name="isframe" />
<input type="submit" />
</form>
