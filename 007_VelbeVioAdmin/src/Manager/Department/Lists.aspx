<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Department.Lists" %>
<%=new Web.UI.Admin.Manager.Department().ViewList(Title)%>
<form method="post" onsubmit="var f=this;['Title'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="Title" value="<%=System.Web.HttpUtility.HtmlAttributeEncode(Title)%>" />
<input type="submit" />
</form>
