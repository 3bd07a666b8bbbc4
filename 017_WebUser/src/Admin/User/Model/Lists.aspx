<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Model.Lists" %>
<%=page%>
<%=action%>
<%=type%>
<%=modelID%>
<%=FieldIsView%>
<%=LayoutView%>
<%=new Web.UI.Admin.Content.Model().ShowPageLists(Web.Model.Admin.Content.Model.TypeEnum.会员模型)%>
<form method="post">
<input name="action" />
<input name="page" />
<input name="modelID" />
<input type="submit" />
</form>
