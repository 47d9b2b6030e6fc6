<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_MYT.aspx.cs" Inherits="Admin_QQ_YX_MYT" %>
