<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup4" %>
<form method="post">
<input type="hidden" name="set" value="1" />
<input name="UserName" />
<input name="UserPass" type="password" />
<input name="UserPass2" type="password" />
<input name="Email" />
<input type="submit" />
</form>
