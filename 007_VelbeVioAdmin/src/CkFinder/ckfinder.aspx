<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.CkFinder.ckfinder" %>
