<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup2" %>
<a href="Setup3.aspx">Setup3.aspx</a>
