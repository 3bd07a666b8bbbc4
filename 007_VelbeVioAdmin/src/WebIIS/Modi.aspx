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
<input type="hidden" name="id" value="<%: id %>" />
<input type="hidden" name="action" value="save" />
<input name="webname" value="<%: WebName %>" />
<input name="FtpIP" value="<%: FtpIP %>" />
<input name="FtpUName" value="<%: FtpUName %>" />
<input name="FtpUPass" value="<%: FtpUPass %>" />
<input name="FtpPort" value="<%: FtpPort %>" />
<input name="FtpPassive" value="<%: FtpPassive %>" />
<input name="FtpPath" value="<%: FtpPath %>" />
<input name="DelSourceFile" value="<%: DelSourceFile %>" />
<input name="domainname" value="<%: DoMainName %>" />
<input type="submit" />
</form>
