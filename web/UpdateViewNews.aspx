<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UpdateViewNews.aspx.cs" Inherits="UpdateViewNews" %>
