<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Modi" %>
<%=action%>
<%=LikeSearch1%>
<%=LikeSearch2%>
<%=ModelName%>
<%=FieldCall%>
<%=PicFormat%>
<%=VidelFieldList%>
<%=fieldID%>
<%=modelID%>
<%=fieldName%>
<%=fieldName_old%>
<%=position%>
<%=description%>
<%=tips%>
<%=fieldType%>
<%=parameters%>
<%=longRange%>
<%=regular%>
<%=regularuser%>
<%=regularTips%>
<%=isBaseInfo%>
<%=isSearchCondition%>
<%=IsSys%>
<%=IsAuto%>
<%=novalue%>
<%=CustomList%>
<% string[] obj = (parameters ?? "").Split('|'); int objNum = Math.Max(obj.Length - ((parameters ?? "").EndsWith("|") ? 1 : 0), fieldType == "options" ? 6 : 1); %>
<form method="post" onsubmit="var f=this;[<% for (int i = 1; i <= objNum; i++) { %>'obj<%= i %>',<% } %>].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input type="hidden" name="ID" value="<%: fieldID %>" />
<input type="hidden" name="modelID" value="<%: modelID %>" />
<input type="hidden" name="action" value="save" />
<input name="longRange_2" value="<%: (longRange + "|").Split('|')[1] %>" />
<input name="fieldName" value="<%: fieldName %>" />
<input name="IsSys" value="<%: IsSys %>" />
<input name="position" value="<%: position %>" />
<input type="hidden" name="fieldName_old" value="<%: fieldName %>" />
<input name="description" value="<%: description %>" />
<input name="tips" value="<%: tips %>" />
<input name="fieldType" value="<%: fieldType %>" />
<input type="hidden" name="parameters" value="<%: parameters %>" />
<% for (int i = 0; i < objNum; i++) { %><textarea name="obj<%= i + 1 %>">
<%: Base.Fun.fun.FNoSqlNobr((i < obj.Length ? obj[i] : "").Replace("<br/>", "\n")) %></textarea>
<% } %>
<input name="longRange_1" value="<%: (longRange + "|").Split('|')[0] %>" />
<input name="regular" value="<%: regularuser == null ? regular : "regex," + regularuser %>" />
<input name="regularTips" value="<%: regularTips %>" />
<input type="hidden" name="fieldType_Old" value="<%: fieldType %>" />
<input type="submit" />
</form>
