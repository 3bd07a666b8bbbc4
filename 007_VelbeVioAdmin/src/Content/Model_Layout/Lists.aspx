<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Layout.Lists" %>
<%=modelID%>
<%=modelName%>
<%=className%>
<%=action%>
<%=catetype%>
<%=classid%>
<%=Web.UI.Admin.Content.Model_Layout.View(modelID, catetype, classid)%>
<form method="post">
<input name="modelID" />
<input name="type" />
<input name="classid" />
<input name="action" />
<input type="submit" />
</form>
