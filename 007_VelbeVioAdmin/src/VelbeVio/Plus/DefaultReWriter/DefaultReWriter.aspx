<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Plus.DefaultReWriter.DefaultReWriter" %>
<form method="post">
<input name="ClassID" />
<input name="ID" />
<input name="IsIndex" />
<input name="IsCategory" />
<input type="submit" />
</form>
