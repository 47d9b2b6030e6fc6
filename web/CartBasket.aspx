<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CartBasket.aspx.cs" Inherits="CartBasket" %>
