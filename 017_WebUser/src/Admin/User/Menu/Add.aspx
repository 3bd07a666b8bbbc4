<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Menu.Add" %>
<%=ParentID%>
<%=strParent%>
<%=action%>
<%=IsFile%>
<form method="post">
<input name="action" />
<input name="ParentID" />
<input name="title" />
<input name="pageurl" />
<input name="isframe" />
<%=UserTypeStr%>
<input type="submit" />
</form>
