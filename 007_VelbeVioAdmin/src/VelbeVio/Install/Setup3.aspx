<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup3" %>
<%=SetupVelbeVio%>
<%=SetupVelbeVioName%>
<%=ConnStringVersion%>
<form method="post" onsubmit="var f=this;['password'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input type="hidden" name="set" value="1" />
<input name="DbType" value="<%=ConnStringVersion%>" />
<input id="datasource" runat="server" />
<input id="initialcatalog" runat="server" />
<input id="userid" runat="server" />
<input id="password" type="password" runat="server" />
<input id="VelbeVio_RunKey" runat="server" />
<input name="autocreate" />
<input name="TablePrefix" />
<input name="testdata" />
<input id="AccessPath" runat="server" />
<input type="submit" />
</form>
