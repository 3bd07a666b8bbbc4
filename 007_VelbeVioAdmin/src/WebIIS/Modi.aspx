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
<input name="id" value="<%: id %>" />
<input name="action" />
<input name="webname" />
<input name="FtpIP" value="<%: FtpIP %>" />
<input name="FtpUName" value="<%: FtpUName %>" />
<input name="FtpUPass" value="<%: FtpUPass %>" />
<input name="FtpPort" value="<%: FtpPort %>" />
<input name="FtpPassive" value="<%: FtpPassive %>" />
<input name="FtpPath" value="<%: FtpPath %>" />
<input name="DelSourceFile" value="<%: DelSourceFile %>" />
<input name="domainname" />
<input type="submit" />
</form>
