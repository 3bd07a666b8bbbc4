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
<form method="post">
<input name="ID" />
<input name="modelID" value="<%: modelID %>" />
<input name="action" />
<input name="longRange_2" />
<input name="fieldName" value="<%: fieldName %>" />
<input name="IsSys" value="<%: IsSys %>" />
<input name="position" value="<%: position %>" />
<input name="fieldName_old" value="<%: fieldName_old %>" />
<input name="description" value="<%: description %>" />
<input name="tips" value="<%: tips %>" />
<input name="fieldType" value="<%: fieldType %>" />
<input name="parameters" value="<%: parameters %>" />
<input name="longRange_1" />
<input name="regular" value="<%: regular %>" />
<input name="regularTips" value="<%: regularTips %>" />
<input name="fieldType_Old" />
<input type="submit" />
</form>
