<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LiPin.aspx.cs" Inherits="LiPin" %>
