<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Modi" %>
<%=WebName%>
<%=DoMainName%>
<%=action%>
<%=id%>
<%=FtpIP%>
<%=FtpUName%>
<%=FtpUPass%>
<%=FtpPort%>
<%=FtpPassive%>
<%=FtpPath%>
<%=DelSourceFile%>
<form method="post">
<input name="id" />
<input name="action" />
<input name="webname" />
<input name="FtpIP" />
<input name="FtpUName" />
<input name="FtpUPass" />
<input name="FtpPort" />
<input name="FtpPassive" />
<input name="FtpPath" />
<input name="DelSourceFile" />
<input name="domainname" />
<input type="submit" />
</form>
