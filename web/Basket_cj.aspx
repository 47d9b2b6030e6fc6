<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Basket_cj.aspx.cs" Inherits="Basket_cj" %>
