<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="buyproduct_comp.aspx.cs" Inherits="buyproduct_comp" %>
