<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="showbuyproduct.aspx.cs" Inherits="showbuyproduct" %>
