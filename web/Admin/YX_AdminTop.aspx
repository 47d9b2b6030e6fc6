<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_AdminTop.aspx.cs" Inherits="Admin_YX_AdminTop" %>
