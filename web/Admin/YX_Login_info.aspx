<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_Login_info.aspx.cs" Inherits="Admin_YX_Login_info" %>
