<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="closeweb.aspx.cs" Inherits="closeweb" %>
