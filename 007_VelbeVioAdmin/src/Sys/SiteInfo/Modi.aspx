<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.SiteInfo.Modi" %>
<%=action%>
<%=webName%>
<%=webUrl%>
<%=cacheName%>
<%=IsZipHtml%>
<%=htmlExt%>
<%=webTitle%>
<%=webKeywords%>
<%=webDescription%>
<%=_copyRight%>
<%=icpRecordNumber%>
<%=allowAdminIP%>
<%=adminLoginErrorTimes%>
<%=badWords%>
<%=cutPicPath%>
<%=upFilePath%>
<%=upFileCreatePath%>
<%=upFileCreateFileName%>
<%=upFileExt%>
<%=upFileSize%>
<%=waterMark%>
<%=waterMark_WH%>
<%=waterMark_Word%>
<%=waterMark_Pic%>
<%=waterMark_Pic_1%>
<%=isCreateHtml%>
<%=IsOpenWord%>
<%=GifOpen%>
<%=Watermark_Quality%>
<%=Watermark_websiteurl%>
<%=emailSmtp%>
<%=emailFrom%>
<%=emailName%>
<%=emailCnName%>
<%=emailPass%>
<%=isOpenSecondDomain%>
<%=modelDomainUrl%>
<%=picDomainUrl%>
<%=jsDomainUrl%>
<%=IsConsole%>
<%=IsAutoCreate%>
<%=DefaultPageType%>
<%=DhtmlCacheTime%>
<%=PageSize%>
<%=editorfont%>
<%=ImgProtectHadler%>
<%=CreateSiteMapStr%>
<%=AppErrorLog%>
<%=MediaToFlv%>
<%=FlvNum%>
<%=widthSize%>
<%=heightSize%>
<%=FlvTime%>
<%=CatchFlvImgSize%>
<%=LogoUrl%>
<%=DeleSourceFile%>
<%=VelbeVioRunCount%>
<%=UploadFileType%>
<%=DhtmlNoFileUrl%>
<%=DhtmlErrorFileUrl%>
<%=CreateSiteBo%>
<%=GlobalIsExist%>
<%=isAutoTask%>
<%=IsMediaToFlv%>
<form method="post" onsubmit="var f=this;['copyRight'].forEach(function(n){f[n].value=encodeURIComponent(f[n].value);});">
<input type="hidden" name="action" value="save" />
<input name="webName" value="<%: webName %>" />
<input name="cacheName" value="<%: cacheName %>" />
<input name="webUrl" value="<%: webUrl %>" />
<input name="isCreateHtml" value="<%: isCreateHtml %>" />
<input name="IsZipHtml" value="<%: IsZipHtml %>" />
<input name="htmlExt" value="<%: htmlExt %>" />
<input name="webTitle" value="<%: webTitle %>" />
<input name="webKeywords" value="<%: webKeywords %>" />
<input name="webDescription" value="<%: webDescription %>" />
<textarea name="copyRight"><%: _copyRight %></textarea>
<input name="icpRecordNumber" value="<%: icpRecordNumber %>" />
<input name="allowAdminIP" value="<%: allowAdminIP %>" />
<input name="adminLoginErrorTimes" value="<%: adminLoginErrorTimes %>" />
<input name="badWords" value="<%: badWords %>" />
<input name="cutPicPath" value="<%: cutPicPath %>" />
<input name="upFilePath" value="<%: upFilePath %>" />
<input name="upFileCreatePath" value="<%: upFileCreatePath %>" />
<input name="upFileCreateFileName" value="<%: upFileCreateFileName %>" />
<input name="upFileExt" value="<%: upFileExt %>" />
<input name="upFileSize" value="<%: upFileSize %>" />
<input name="waterMark" value="<%: waterMark %>" />
<input name="waterMark_WH" value="<%: waterMark_WH %>" />
<input name="waterMark_Word" value="<%: waterMark_Word %>" />
<input name="emailSmtp" value="<%: emailSmtp %>" />
<input name="emailFrom" value="<%: emailFrom %>" />
<input name="emailName" value="<%: emailName %>" />
<input name="emailCnName" value="<%: emailCnName %>" />
<input name="emailPass" value="<%: emailPass %>" />
<input name="isOpenSecondDomain" value="<%: isOpenSecondDomain %>" />
<input name="modelDomainUrl" value="<%: modelDomainUrl %>" />
<input name="picDomainUrl" value="<%: picDomainUrl %>" />
<input name="jsDomainUrl" value="<%: jsDomainUrl %>" />
<input name="IsConsole" value="<%: IsConsole %>" />
<input name="IsAutoCreate" value="<%: IsAutoCreate %>" />
<input name="DefaultPageType" value="<%: DefaultPageType %>" />
<input name="DhtmlCacheTime" value="<%: DhtmlCacheTime %>" />
<input name="IsOpenWord" value="<%: IsOpenWord %>" />
<input name="Watermark_Quality" value="<%: Watermark_Quality %>" />
<input name="Watermark_websiteurl" value="<%: Watermark_websiteurl %>" />
<input name="PageSize" value="<%: PageSize %>" />
<input name="AppErrorLog" value="<%: AppErrorLog %>" />
<%=EditorStyle%>
<input name="GifOpen" value="<%: GifOpen %>" />
<input name="UploadFileType" value="<%: UploadFileType %>" />
<input name="isAutoTask" value="<%: isAutoTask %>" />
<input name="waterMark_Pic" value="<%: waterMark_Pic %>" />
<input name="waterMark_Pic_1" value="<%: waterMark_Pic_1 %>" />
<input name="editorfont" value="<%: editorfont %>" />
<input type="hidden" name="Old_UploadFileType" value="<%: UploadFileType %>" />
<input name="DhtmlNoFileUrl" value="<%: DhtmlNoFileUrl %>" />
<input name="DhtmlErrorFileUrl" value="<%: DhtmlErrorFileUrl %>" />
<input name="ImgProtectHadler" value="<%: ImgProtectHadler %>" />
<input type="hidden" name="OldImgProtectHadler" value="<%: ImgProtectHadler %>" />
<input name="VelbeVioRunCount" value="<%: VelbeVioRunCount %>" />
<input type="hidden" name="OldVelbeVioRunCount" value="<%: VelbeVioRunCount %>" />
<input name="MediaToFlv" value="<%: MediaToFlv %>" />
<input name="FlvNum" value="<%: FlvNum %>" />
<input name="widthSize" value="<%: widthSize %>" />
<input name="heightSize" value="<%: heightSize %>" />
<input name="FlvTime" value="<%: FlvTime %>" />
<input name="CatchFlvImgSize" value="<%: CatchFlvImgSize %>" />
<input name="LogoUrl" value="<%: LogoUrl %>" />
<input name="DeleSourceFile" value="<%: DeleSourceFile %>" />
<input type="submit" />
</form>
