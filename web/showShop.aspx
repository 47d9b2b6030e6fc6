<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="showShop.aspx.cs" Inherits="showShop" %>
