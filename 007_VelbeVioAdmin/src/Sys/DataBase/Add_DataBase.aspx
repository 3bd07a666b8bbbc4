<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Add_DataBase" %>
<form method="post">
<input name="action" />
<input name="LikeName" />
<input name="LikeType" />
<input name="LikeContent" />
<input type="submit" />
</form>
