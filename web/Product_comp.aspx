<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Product_comp.aspx.cs" Inherits="product_comp" %>
