<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="shop_search.aspx.cs" Inherits="ViewProductClassInfo" %>
