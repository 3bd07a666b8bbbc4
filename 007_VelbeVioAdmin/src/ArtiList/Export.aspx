<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Export" %>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="modelID" value="<%=System.Web.HttpUtility.HtmlAttributeEncode(Base.Fun.Fetch.getpost("modelID"))%>" />
<input type="hidden" name="type" value="<%=System.Web.HttpUtility.HtmlAttributeEncode(type)%>" />
<input type="hidden" name="id" value="<%=System.Web.HttpUtility.HtmlAttributeEncode(id)%>" />
<%=listr%>
<input name="ExportType" />
<input name="page" />
<input name="num" />
<input type="submit" />
</form>
