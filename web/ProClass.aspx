<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProClass.aspx.cs" Inherits="ProClass" %>
