<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProClass2.aspx.cs" Inherits="ProClass2" %>
