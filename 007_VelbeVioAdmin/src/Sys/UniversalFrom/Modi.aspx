<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Modi" %>
<%=action%>
<%=modelID%>
<%=modelName%>
<%=description%>
<%=tableName%>
<%=CheckCode%>
<%=ip%>
<%=Mess%>
<%=filename%>
<%=email%>
<%=Mess_OK%>
<%=Mess_Can%>
<%=Code_Title%>
<%=Code_ReLoad%>
<%=Mess_OKIng%>
<%=OkUrl%>
<%=Ip_Error%>
<%=Code_Error%>
<form method="post" onsubmit="var f=this;['description'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="ID" value="<%: modelID %>" />
<input name="modelName" value="<%: modelName %>" />
<textarea name="description"><%: Base.Fun.fun.FNoSql(description) %></textarea>
<input name="CheckCode" value="<%: CheckCode %>" />
<input name="ip" value="<%: ip %>" />
<input name="Mess" value="<%: Mess %>" />
<input name="filename" value="<%: filename %>" />
<input name="email" value="<%: email %>" />
<input name="Mess_OK" value="<%: Mess_OK %>" />
<input name="Mess_Can" value="<%: Mess_Can %>" />
<input name="Mess_OKIng" value="<%: Mess_OKIng %>" />
<input name="Code_Title" value="<%: Code_Title %>" />
<input name="Code_ReLoad" value="<%: Code_ReLoad %>" />
<input name="Code_Error" value="<%: Code_Error %>" />
<input name="Ip_Error" value="<%: Ip_Error %>" />
<input name="OkUrl" value="<%: OkUrl %>" />
<input name="memuid" value="<%: Web.UI.Admin.Manager.MenuClass.GetKeyID(modelID) %>" />
<input type="submit" />
</form>
