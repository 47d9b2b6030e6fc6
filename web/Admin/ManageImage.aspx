<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManageImage.aspx.cs" Inherits="Admin_ManageImage" %>
