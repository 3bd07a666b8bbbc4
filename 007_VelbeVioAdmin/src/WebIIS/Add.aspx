<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Add" %>
<%=action%>
<form method="post">
<input name="action" />
<input name="webname" />
<input name="domainname" />
<input name="Path" />
<input name="FtpIP" />
<input name="FtpUName" />
<input name="FtpUPass" />
<input name="FtpPort" />
<input name="FtpPassive" value="0" />
<input name="FtpPath" />
<input name="DelSourceFile" />
<input type="submit" />
</form>
