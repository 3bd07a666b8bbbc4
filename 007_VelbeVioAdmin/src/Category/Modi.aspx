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
<form method="post">
<input name="ClassId" value="<%: ClassId %>" />
<input name="action" />
<input name="Type" value="<%: Type %>" />
<input name="domainid" value="<%: domainid %>" />
<input name="ClassName" />
<input name="Property_Color" />
<input name="Property_Bold" />
<input name="WorkFlowID" value="<%: WorkFlowID %>" />
<input name="ClassUrl" />
<input name="ListUrl" />
<input name="Content" />
<input name="Summary" />
<input name="IsNavi" />
<input name="PageTitle" />
<input name="PageKeyWord" />
<input name="PageDescription" />
<input name="Index_Tem_Classid" />
<input name="Index_Tem_Listid" />
<input name="ClassCompetence" />
<input name="IsPrivileges" value="<%: IsPrivileges %>" />
<input name="List_Tem_Classid" />
<input name="List_Tem_Listid" />
<input name="Content_Tem_Classid" />
<input name="Content_Tem_Listid" />
<input name="Content_Url" />
<input name="FieldID" />
<input name="ModiContentModel" />
<input name="ModiChildModel" />
<input name="PicUrl" />
<input name="ClassPic" />
<input name="WinWidth" value="<%: WinWidth %>" />
<input name="WinHeight" value="<%: WinHeight %>" />
<input name="WinMove" value="<%: WinMove %>" />
<input name="ImgListInput" />
<input type="submit" />
</form>
