<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Modi_Search" %>
<form method="post">
<input type="hidden" name="modelID" value="<%: Base.Fun.Fetch.getpost("modelID") %>" />
<input type="hidden" name="action" value="save" />
<select name="ObjSelect" multiple="multiple"><%=str.Replace("<option ", "<option selected=\"selected\" ")%><%=strn%></select>
<input type="submit" />
</form>
