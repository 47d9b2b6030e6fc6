<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AutoReceive.aspx.cs" Inherits="AutoReceive" %>
