<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Setup1" %>
