<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_ShopVotere.aspx.cs" Inherits="YX_ShopVotere" %>
