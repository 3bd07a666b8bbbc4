<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.User.MyUserFaceUrl" %>
<%=Large%>
<%=Middle%>
<%=Small%>
<form method="post" action="Ajax/Load.aspx" enctype="multipart/form-data">
<input type="hidden" name="action" value="upload_avatar" />
<input type="file" name="Filedata" />
<input type="submit" />
</form>
