<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_MangerDiction.aspx.cs" Inherits="Admin_YX_MangerDiction" %>
