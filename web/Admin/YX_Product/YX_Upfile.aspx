<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_Upfile.aspx.cs" Inherits="Admin_YX_Product_YX_Upfile" %>
