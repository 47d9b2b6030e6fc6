<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Basket_cjNext.aspx.cs" Inherits="Basket_cjNext" %>
