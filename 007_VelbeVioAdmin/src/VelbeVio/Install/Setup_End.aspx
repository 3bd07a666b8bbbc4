<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup_End" %>
<form method="post">
<input name="error" />
<input name="testdata" />
<input name="start" />
<input name="set" />
<input type="submit" />
</form>
