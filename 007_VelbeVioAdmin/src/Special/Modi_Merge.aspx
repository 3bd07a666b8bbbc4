<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Modi_Merge" %>
<form method="post">
<input type="hidden" name="action" value="save" />
<input name="YClassid" />
<input name="MClassid" />
<input type="submit" />
</form>
