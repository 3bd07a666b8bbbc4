<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebUser.Admin.User.Menu.Lists" %>
