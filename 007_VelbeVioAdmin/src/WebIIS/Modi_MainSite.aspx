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
<input type="hidden" name="id" value="<%: id %>" />
<input type="hidden" name="action" value="save" />
<input name="type" value="<%: Type %>" />
<input name="FtpIP<%: Type %>" value="<%: FtpIP %>" />
<input name="FtpUName<%: Type %>" value="<%: FtpUName %>" />
<input name="FtpUPass<%: Type %>" value="<%: FtpUPass %>" />
<input name="FtpPort<%: Type %>" value="<%: FtpPort %>" />
<input name="OssName<%: Type %>" value="<%: OssName %>" />
<input name="FtpPassive<%: Type %>" value="<%: FtpPassive %>" />
<input name="FtpPath" value="<%: FtpPath %>" />
<input name="DelSourceFile" value="<%: DelSourceFile %>" />
<input type="submit" />
</form>
