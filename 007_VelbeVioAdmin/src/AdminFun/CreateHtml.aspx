<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.CreateHtml" %>
<form method="post">
<input name="action" />
<input name="classid" />
<input name="specialid" />
<input name="id" />
<input name="ClassType" />
<input name="ContentType" />
<input name="ContentNum" />
<input name="ContentTime1" />
<input name="ContentTime2" />
<input name="ContentID1" />
<input name="ContentID2" />
<input type="submit" />
</form>
