<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HistoryProduct.aspx.cs" Inherits="HistoryProduct" %>
