<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_CategoryType_Modi" %>
<form method="post">
<input name="id" />
<input name="action" />
<input name="title" />
<input name="type" />
<input name="isArti" />
<input name="TypeStr" />
<input name="keyName" />
<input name="ViewContent" />
<input name="memuid" />
<input type="submit" />
</form>
