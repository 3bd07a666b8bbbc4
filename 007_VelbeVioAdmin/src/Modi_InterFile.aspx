<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Tem_List_Modi_InterFile" %>
<form method="post">
<input name="ListId" />
<input name="fileNum" />
<input name="webUrl" />
<input name="downFileUrl_" />
<input name="downDir_" />
<input name="fileType_" />
<input name="downType_" />
<input type="submit" />
</form>
