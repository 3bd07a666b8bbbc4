<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Modi_MainSite" %>
<%=WebName%>
<%=DoMainName%>
<%=WebPath%>
<%=action%>
<%=id%>
<%=FtpIP%>
<%=FtpUName%>
<%=FtpUPass%>
<%=FtpPort%>
<%=FtpPassive%>
<%=FtpPath%>
<%=DelSourceFile%>
<%=Type%>
<%=OssName%>
<form method="post">
<input name="id" value="<%: id %>" />
<input name="action" />
<input name="type" />
<input name="FtpIP" value="<%: FtpIP %>" />
<input name="FtpUName" value="<%: FtpUName %>" />
<input name="FtpUPass" value="<%: FtpUPass %>" />
<input name="FtpPort" value="<%: FtpPort %>" />
<input name="OssName" value="<%: OssName %>" />
<input name="FtpPassive" value="<%: FtpPassive %>" />
<input name="FtpPath" value="<%: FtpPath %>" />
<input name="DelSourceFile" value="<%: DelSourceFile %>" />
<input type="submit" />
</form>
