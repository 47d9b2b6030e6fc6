<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Inves.aspx.cs" Inherits="Admin_Link_Inves" %>
