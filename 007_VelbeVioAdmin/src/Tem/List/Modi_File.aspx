<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_File" %>
<form method="post">
<input type="hidden" name="FileName" value="<%: Base.Fun.Fetch.getpost("FileName") %>" />
<input type="hidden" name="action" value="save" />
<input type="hidden" name="ListID" value="<%: Base.Fun.Fetch.getpost("ListID") %>" />
<%=FileContent%>
<input type="submit" />
</form>
