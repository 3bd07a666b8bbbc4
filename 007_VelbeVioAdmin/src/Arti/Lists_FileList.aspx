<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Lists_FileList" %>
<form method="post">
<input name="FileUrl" />
<input name="FunPara" />
<input type="submit" />
</form>
