<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>VelbeVio</title></head>
<body>
<form method="post" action="Login.aspx">
<p><%=Message%></p>
<p><input name="UserName" /></p>
<p><input name="PassWord" type="password" /></p>
<p><input name="ValidateCode" /> <img src="ValidateCode.aspx" alt="" /></p>
<p><input type="submit" /></p>
</form>
</body>
</html>
