<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Department.Lists_Per" %>
<%=action%>
<%=DepID%>
<%=PageSize%>
<%=Stime%>
<%=Etime%>
<%=TableName%>
<%=new Base.Log.Log { TableName = TableName }.UserTotalShowPageLists(PageSize, Web.UI.Admin.Manager.Department.GetUserIDs(DepID), Stime, Etime)%>
<form method="post">
<input name="action" />
<input name="ID" />
<input name="Stime" />
<input name="Etime" />
<input name="TableName" />
<input type="submit" />
</form>
