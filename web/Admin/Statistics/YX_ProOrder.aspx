<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_ProOrder.aspx.cs" Inherits="Admin_Statistics_YX_ProOrder" %>
