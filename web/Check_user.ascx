<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Check_user.ascx.cs" Inherits="Check_user" %>
