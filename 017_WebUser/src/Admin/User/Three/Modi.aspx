<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Three.Modi" %>
<form method="post">
<input type="hidden" name="action" value="save" />
<input name="id" value="<%: tlModel.ID %>" />
<input name="title" value="<%: tlModel.Title %>" />
<input name="openid" value="<%: tlModel.OpenID %>" />
<input name="openkey" value="<%: tlModel.OpenKey %>" />
<input type="submit" />
</form>
