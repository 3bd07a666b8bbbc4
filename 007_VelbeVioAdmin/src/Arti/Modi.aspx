<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Modi" %>
<%=action%>
<%=Type%>
<%=classID%>
<form method="post">
<input name="classid" />
<input name="id" />
<input name="ViewFieldID" />
<input name="Type" value="<%: Type %>" />
<input name="action" />
<input name="FieldID" />
<input name="ImgListInput" />
<input type="submit" />
</form>
