<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Lists" %>
<%=page%>
<%=action%>
<%=parentid%>
<%=ModelList%>
<%=ArtiIsView%>
<%=ArtiIsDel%>
<%=FParentid%>
<%=SpecialName%>
<%=IsCreate%>
<%=PageSize%>
<%=spe.View(parentid, SpecialName)%>
<form method="post" onsubmit="var f=this;['SpecialName'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="page" />
<input name="parentid" />
<input name="SpecialName" />
<input name="action" />
<input type="submit" />
</form>
