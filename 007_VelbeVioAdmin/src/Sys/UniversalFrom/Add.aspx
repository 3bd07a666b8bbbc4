<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Add" %>
<%=action%>
<form method="post" onsubmit="var f=this;['description'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="action" />
<input name="modelName" />
<input name="description" />
<input name="tableName" />
<input name="CheckCode" />
<input name="ip" />
<input name="mess" />
<input name="Mess_OK" />
<input name="Mess_Can" />
<input name="Mess_OKIng" />
<input name="Code_Title" />
<input name="Code_ReLoad" />
<input name="Code_Error" />
<input name="Ip_Error" />
<input name="filename" />
<input name="email" />
<input name="OkUrl" />
<input name="memuid" />
<input type="submit" />
</form>
