<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Department.Lists" %>
<%=new Web.UI.Admin.Manager.Department().ViewList(Title)%>
<form method="post">
<input name="Title" value="<%=System.Web.HttpUtility.HtmlAttributeEncode(Title)%>" />
<input type="submit" />
</form>
