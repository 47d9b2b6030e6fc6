<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Show_ModeNews.aspx.cs" Inherits="Show_ModeNews" %>
