<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Comm_ShoppingCart.aspx.cs" Inherits="Comm_ShoppingCart" %>
