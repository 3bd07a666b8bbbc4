<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>VelbeVio</title></head>
<body style="margin:0">
<iframe name="banner" style="width:100%;height:80px;border:0"></iframe>
<iframe name="left" style="width:18%;height:85vh;border:0;float:left"></iframe>
<iframe name="main" style="width:81%;height:85vh;border:0"></iframe>
<form method="post" action="Banner.aspx" target="banner"></form>
<form method="post" action="Left.aspx" target="left"></form>
<form method="post" action="Main.aspx" target="main"></form>
<script>for (var i = 0; i < document.forms.length; i++) document.forms[i].submit();</script>
</body>
</html>
