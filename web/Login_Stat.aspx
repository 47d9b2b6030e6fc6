<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login_Stat.aspx.cs" Inherits="Login_Stat" %>
