<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup3" %>
<%=SetupVelbeVio%>
<%=SetupVelbeVioName%>
<%=ConnStringVersion%>
<form method="post">
<input name="set" />
<input name="DbType" />
<input name="datasource" />
<input name="initialcatalog" />
<input name="userid" />
<input name="password" />
<input name="VelbeVio_RunKey" />
<input name="autocreate" />
<input name="TablePrefix" />
<input name="testdata" />
<input name="AccessPath" />
<input type="submit" />
</form>
