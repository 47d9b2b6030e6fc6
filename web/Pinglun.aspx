<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pinglun.aspx.cs" Inherits="Pinglun" %>
