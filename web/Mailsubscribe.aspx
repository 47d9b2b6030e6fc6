<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Mailsubscribe.aspx.cs" Inherits="Mailsubscribe" %>
