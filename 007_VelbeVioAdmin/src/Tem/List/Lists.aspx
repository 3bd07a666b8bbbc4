<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Lists" %>
<%=page%>
<%=action%>
<%=classid%>
<%=ClassList%>
<%=classname%>
<%=mdbid%>
<%=listid%>
<%=IsClassCss%>
<%=SpreadIsView%>
<%=TemIsView%>
<%=TableName%>
<%=IsUser%>
<%=new Web.UI.Admin.Tem.List().ViewList(classid)%>
<form method="post">
<input name="id" />
<input name="page" />
<input name="action" />
<input name="listid" />
<input type="submit" />
</form>
