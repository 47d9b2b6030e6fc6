<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_GetNewsHtml.aspx.cs" Inherits="Admin_YX_GetNewsHtml" %>
