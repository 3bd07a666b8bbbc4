<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Modi" %>
<%=ClassId%>
<%=Modelid%>
<%=ParentID%>
<%=classname%>
<%=domainid%>
<%=property%>
<%=Type%>
<%=classurl%>
<%=listurl%>
<%=content%>
<%=summary%>
<%=picurl%>
<%=classpic%>
<%=isnavi%>
<%=pagetitle%>
<%=pagekeyword%>
<%=pagedescription%>
<%=index_tem%>
<%=list_tem%>
<%=content_tem%>
<%=content_url%>
<%=class_model%>
<%=WorkFlowID%>
<%=index_tem_class%>
<%=index_tem_list%>
<%=list_tem_class%>
<%=list_tem_list%>
<%=content_tem_class%>
<%=content_tem_list%>
<%=property_color%>
<%=property_bold%>
<%=domainstring%>
<%=childnum%>
<%=IsCreateHtml%>
<%=IsCreateString%>
<%=IsPrivileges%>
<%=UploadUrl%>
<%=UploadWebUrl%>
<%=IsOpenWord%>
<%=WinWidth%>
<%=WinHeight%>
<%=WinMove%>
<%=CreateFileExt%>
<form method="post" onsubmit="var f=this;['Content<%: Type %>','Summary<%: Type %>','PageTitle','PageKeyWord','PageDescription'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input type="hidden" name="ClassId" value="<%: ClassId %>" />
<input type="hidden" name="action" value="save" />
<input name="Type" value="<%: Type %>" />
<input<%=domainstring%> value="<%: domainid %>" />
<input name="ClassName" value="<%=classname%>" />
<input name="Property_Color" value="<%: property_color %>" />
<input name="Property_Bold" value="<%: property_bold %>" />
<input name="WorkFlowID" value="<%: WorkFlowID %>" />
<input name="ClassUrl" value="<%: classurl %>" />
<input name="ListUrl" value="<%: listurl %>" />
<textarea name="Content<%: Type %>"><%: content %></textarea>
<textarea name="Summary<%: Type %>"><%: summary %></textarea>
<input name="IsNavi" value="<%: isnavi %>" />
<input name="PageTitle" value="<%=pagetitle%>" />
<input name="PageKeyWord" value="<%=pagekeyword%>" />
<input name="PageDescription" value="<%=pagedescription%>" />
<input name="Index_Tem_Classid" value="<%: index_tem_class %>" />
<input name="Index_Tem_Listid" value="<%: index_tem_list %>" />
<input name="ClassCompetence" />
<input name="IsPrivileges" value="<%: IsPrivileges %>" />
<input name="List_Tem_Classid" value="<%: list_tem_class %>" />
<input name="List_Tem_Listid" value="<%: list_tem_list %>" />
<input name="Content_Tem_Classid" value="<%: content_tem_class %>" />
<input name="Content_Tem_Listid" value="<%: content_tem_list %>" />
<input name="Content_Url" value="<%: content_url %>" />
<input name="FieldID" value="<%: class_model %>" />
<input name="ModiContentModel" />
<input name="ModiChildModel" />
<input name="PicUrl" value="<%: picurl %>" />
<input name="ClassPic" value="<%: classpic %>" />
<input name="WinWidth" value="<%: WinWidth %>" />
<input name="WinHeight" value="<%: WinHeight %>" />
<input name="WinMove" value="<%: WinMove %>" />
<input name="ImgListInput" />
<input type="submit" />
</form>
