<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Add" %>
<%=action%>
<%=newid%>
<%=AddType%>
<%=Type%>
<%=classID%>
<%=otherClassid%>
<%=otherSpecialid%>
<%=FieldID%>
<%=ArtiID%>
<form method="post">
<input name="classid" />
<input name="Type" />
<input name="action" />
<input name="AddType" />
<input name="FieldID" />
<input name="ArtiID" />
<input name="OtherClassid" />
<input name="OtherSpecialid" />
<input name="ImgListInput" />
<input name="CloseWin" />
<input type="submit" />
</form>
