<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="tsmng.aspx.cs" Inherits="Admin_Link_tsmng" %>
