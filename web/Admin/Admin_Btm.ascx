<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Admin_Btm.ascx.cs" Inherits="Admin_Admin_Btm" %>
