<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_VipLogin.aspx.cs" Inherits="Yx_VipLogin" %>
