<%@ Control Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Bottom" %>
