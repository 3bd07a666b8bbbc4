<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Users.Lists_Per" %>
<%=action%>
<%=UserID%>
<%=PageSize%>
<%=Stime%>
<%=Etime%>
<%=TableName%>
<%=new Base.Log.Log { TableName = TableName }.UserTotalShowPageLists(PageSize, UserID, Stime, Etime)%>
<form method="post">
<input name="action" />
<input name="ID" />
<input name="Stime" />
<input name="Etime" />
<input name="TableName" />
<input type="submit" />
</form>
