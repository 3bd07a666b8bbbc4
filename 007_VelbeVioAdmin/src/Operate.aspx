<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_System_Task_Operate" %>
