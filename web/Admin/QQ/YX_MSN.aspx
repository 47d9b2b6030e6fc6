<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_MSN.aspx.cs" Inherits="Admin_QQ_YX_MSN" %>
