<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Operate_Import" %>
<%=action%>
<%=TemFile%>
<%=DirName%>
<%=ReturnStr%>
<form method="post">
<input name="action" />
<input name="TemFile" />
<input name="DirName" />
<input name="returnjx" />
<input type="submit" />
</form>
