<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.FtpLog.Lists_View" %>
<%=flModel.Name%>
<%=flModel.IsDir%>
<%=flModel.IsCreate%>
<%=flModel.addTime%>
<%=flModel.ErrorMess%>
<%=flModel.FtpContent%>
<form method="post">
<input name="id" />
<input type="submit" />
</form>
