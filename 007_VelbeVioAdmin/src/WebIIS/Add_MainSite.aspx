<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Add_MainSite" %>
<%=action%>
<form method="post">
<input name="action" />
<input name="domainname" />
<input name="Path" />
<input name="type" />
<input name="FtpIP" />
<input name="FtpUName" />
<input name="FtpUPass" />
<input name="FtpPort" />
<input name="OssName" />
<input name="FtpPassive" />
<input name="FtpPath" />
<input name="DelSourceFile" />
<input type="submit" />
</form>
