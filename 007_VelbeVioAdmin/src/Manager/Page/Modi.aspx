<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Page.Modi" %>
<%=action%>
<%=id%>
<%=title%>
<%=PinfoPage%>
<%=PinfoPageWz%>
<%=Pcurrent%>
<%=Pcurrent_0%>
<%=Pcurrent_1%>
<%=Pcurrent_0Name%>
<%=Pcurrent_1Name%>
<%=Ppage%>
<%=Ppage_0%>
<%=Ppage_1%>
<%=Ppage_0Name%>
<%=Ppage_1Name%>
<%=PinfoRecord%>
<%=PinfoRecordWz%>
<%=Precord%>
<%=Precord_0%>
<%=Precord_1%>
<%=Precord_2%>
<%=Precord_0Name%>
<%=Precord_1Name%>
<%=Precord_2Name%>
<%=PTotal%>
<%=PTotal_0%>
<%=PTotal_1%>
<%=PTotal_0Name%>
<%=PTotal_1Name%>
<%=PIndex%>
<%=PIndex_View%>
<%=PIndexEnd%>
<%=PIndexEndName%>
<%=PIndexType%>
<%=PIndexWz%>
<%=PIndex_0%>
<%=PIndex_1%>
<%=PIndex_0Name%>
<%=PIndex_1Name%>
<%=PEnd%>
<%=PEnd_View%>
<%=PEndType%>
<%=PEndWz%>
<%=PEnd_0%>
<%=PEnd_1%>
<%=PEnd_0Name%>
<%=PEnd_1Name%>
<%=Ppagelist%>
<%=PpagelistType%>
<%=PpagelistWz%>
<%=AllPage%>
<%=Pstate_0%>
<%=Pstate_0Name%>
<%=Pstate_1%>
<%=Pstate_1Name%>
<%=Pform%>
<%=PformWz%>
<%=Pgo%>
<%=PgoMess%>
<%=pagecss%>
<%=Pform_0%>
<%=Pform_1%>
<%=Pform_2%>
<%=Pform_0Name%>
<%=Pform_1Name%>
<%=WebTemPath%>
<%=TemPath%>
<form method="post">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%: id %>" />
<input name="title" value="<%: title %>" />
<input name="PinfoPage" value="<%: PinfoPage %>" />
<input name="PinfoPageWz" value="<%: PinfoPageWz %>" />
<input name="Ppage" value="<%: Ppage %>" />
<input name="Ppage_0" value="<%: Ppage_0 %>" />
<input name="Ppage_1" value="<%: Ppage_1 %>" />
<input name="Ppage_0Name" value="<%: Ppage_0Name %>" />
<input name="Ppage_1Name" value="<%: Ppage_1Name %>" />
<input name="Pcurrent" value="<%: Pcurrent %>" />
<input name="Pcurrent_0" value="<%: Pcurrent_0 %>" />
<input name="Pcurrent_1" value="<%: Pcurrent_1 %>" />
<input name="Pcurrent_0Name" value="<%: Pcurrent_0Name %>" />
<input name="Pcurrent_1Name" value="<%: Pcurrent_1Name %>" />
<input name="PTotal" value="<%: PTotal %>" />
<input name="PTotal_0" value="<%: PTotal_0 %>" />
<input name="PTotal_1" value="<%: PTotal_1 %>" />
<input name="PTotal_0Name" value="<%: PTotal_0Name %>" />
<input name="PTotal_1Name" value="<%: PTotal_1Name %>" />
<input name="PinfoRecord" value="<%: PinfoRecord %>" />
<input name="PinfoRecordWz" value="<%: PinfoRecordWz %>" />
<input name="Precord" value="<%: Precord %>" />
<input name="Precord_0" value="<%: Precord_0 %>" />
<input name="Precord_1" value="<%: Precord_1 %>" />
<input name="Precord_2" value="<%: Precord_2 %>" />
<input name="Precord_0Name" value="<%: Precord_0Name %>" />
<input name="Precord_1Name" value="<%: Precord_1Name %>" />
<input name="Precord_2Name" value="<%: Precord_2Name %>" />
<input name="PIndex" value="<%: PIndex %>" />
<input name="PIndex_View" value="<%: PIndex_View %>" />
<input name="PIndexEnd" value="<%: PIndexEnd %>" />
<input name="PIndexEndName" value="<%: PIndexEndName %>" />
<input name="PIndexType" value="<%: PIndexType %>" />
<input name="PIndexWz" value="<%: PIndexWz %>" />
<input name="PIndex_0" value="<%: PIndex_0 %>" />
<input name="PIndex_1" value="<%: PIndex_1 %>" />
<input name="PIndex_0Name" value="<%: PIndex_0Name %>" />
<input name="PIndex_1Name" value="<%: PIndex_1Name %>" />
<input name="PEnd" value="<%: PEnd %>" />
<input name="PEnd_View" value="<%: PEnd_View %>" />
<input name="PEndType" value="<%: PEndType %>" />
<input name="PEndWz" value="<%: PEndWz %>" />
<input name="PEnd_0" value="<%: PEnd_0 %>" />
<input name="PEnd_1" value="<%: PEnd_1 %>" />
<input name="PEnd_0Name" value="<%: PEnd_0Name %>" />
<input name="PEnd_1Name" value="<%: PEnd_1Name %>" />
<input name="Ppagelist" value="<%: Ppagelist %>" />
<input name="PpagelistType" value="<%: PpagelistType %>" />
<input name="PpagelistWz" value="<%: PpagelistWz %>" />
<input name="AllPage" value="<%: AllPage %>" />
<input name="Pstate_0" value="<%: Pstate_0 %>" />
<input name="Pstate_1" value="<%: Pstate_1 %>" />
<input name="Pstate_0Name" value="<%: Pstate_0Name %>" />
<input name="Pstate_1Name" value="<%: Pstate_1Name %>" />
<input name="Pform" value="<%: Pform %>" />
<input name="PformWz" value="<%: PformWz %>" />
<input name="Pgo" value="<%: Pgo %>" />
<input name="PgoMess" value="<%: PgoMess %>" />
<input name="Pform_0" value="<%: Pform_0 %>" />
<input name="Pform_1" value="<%: Pform_1 %>" />
<input name="Pform_2" value="<%: Pform_2 %>" />
<input name="Pform_0Name" value="<%: Pform_0Name %>" />
<input name="Pform_1Name" value="<%: Pform_1Name %>" />
<textarea name="pagecss"><%: pagecss %></textarea>
<input type="hidden" name="oldpagecss" value="<%: pagecss %>" />
<input type="submit" />
</form>
