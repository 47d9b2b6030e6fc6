<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="History_Pro.aspx.cs" Inherits="History_Pro" %>
