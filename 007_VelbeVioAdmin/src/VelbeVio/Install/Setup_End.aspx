<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup_End" %>
<form method="post">
<input type="hidden" name="error" value="false" />
<input name="testdata" />
<input type="hidden" name="start" value="1" />
<select name="set"><option>site_param</option><option>menu</option><option>label</option><option>news</option><option>newslabel</option><option>page</option><option>user</option><option>other</option><option>end</option></select>
<input type="submit" />
</form>
<a href="Login.aspx">Login.aspx</a>
