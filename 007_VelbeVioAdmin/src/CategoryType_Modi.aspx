<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_CategoryType_Modi" %>
<form method="post">
<input type="hidden" name="id" value="<%: ctModel.Id %>" />
<input type="hidden" name="action" value="save" />
<input name="title" value="<%: ctModel.title %>" />
<input name="type" value="<%: ctModel.type %>" />
<input name="isArti" value="<%: ctModel.IsArti %>" />
<input name="TypeStr" value="<%: ctModel.TypeStr %>" />
<input name="keyName" value="<%: ctModel.KeyName %>" />
<input name="ViewContent" value="<%: ctModel.ViewContent %>" />
<input name="memuid" value="<%: Web.UI.Admin.Manager.MenuClass.GetKeyID("cateType_" + ctModel.Id) %>" />
<input type="submit" />
</form>
