<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.File.Lists_File" %>
<%=ObjName%>
<%=Listid%>
<%=ViewPath%>
<%=UploadPath%>
<%=PageListString%>
<%=Dir%>
<%=DirName%>
<%=Path%>
<%=Action%>
<%=IsFullPath%>
<%=IsType%>
<%=IsStyle%>
<form method="post" onsubmit="var f=this;['DirName','Dir','Path','UploadPath'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="DirName" />
<input name="Dir" />
<input name="Path" />
<input name="Listid" />
<input name="IsFullPath" />
<input name="IsType" />
<input name="IsStyle" />
<input name="UploadPath" />
<input name="ListType" />
<input name="Action" />
<input type="submit" />
</form>
