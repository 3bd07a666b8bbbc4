<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Add" %>
<%=action%>
<%=regularuser%>
<%=modelID%>
<%=fieldName%>
<%=description%>
<%=tips%>
<%=fieldType%>
<%=position%>
<%=parameters%>
<%=longRange%>
<%=regular%>
<%=regularTips%>
<%=isBaseInfo%>
<%=isSearchCondition%>
<%=LikeSearch1%>
<%=LikeSearch2%>
<%=novalue%>
<%=PicFormat%>
<%=VidelFieldList%>
<%=CustomList%>
<form method="post" onsubmit="var f=this;[<% for (int i = 1; i <= 12; i++) { %>'obj<%= i %>',<% } %>].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input name="modelID" value="<%: modelID %>" />
<input name="action" />
<input name="longRange_2" />
<input name="fieldName" />
<input name="description" />
<input name="position" />
<input name="tips" />
<input name="fieldType" />
<% for (int i = 1; i <= 12; i++) { %><textarea name="obj<%= i %>"></textarea>
<% } %>
<input name="longRange_1" />
<input name="regular" />
<input name="regularTips" />
<input type="submit" />
</form>
