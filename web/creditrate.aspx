<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="creditrate.aspx.cs" Inherits="creditrate" %>
