<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HotSell.aspx.cs" Inherits="HotSell" %>
