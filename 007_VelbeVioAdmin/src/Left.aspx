<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Left" %>
<%=Web.UI.Admin.Manager.MenuClass.ReadLeft(id)%>
