<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderOk.aspx.cs" Inherits="OrderOk" %>
