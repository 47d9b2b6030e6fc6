<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="infouser.aspx.cs" Inherits="infouser" %>
