<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup1" %>
<a href="Setup2.aspx">Setup2.aspx</a>
