<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="YX_CheckLogin.ascx.cs" Inherits="Admin_YX_CheckLogin" %>
