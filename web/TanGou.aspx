<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TanGou.aspx.cs" Inherits="TanGou" %>
