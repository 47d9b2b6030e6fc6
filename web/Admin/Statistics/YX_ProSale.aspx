<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_ProSale.aspx.cs" Inherits="Admin_Statistics_YX_ProSale" %>
