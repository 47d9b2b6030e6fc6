<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BasketNext.aspx.cs" Inherits="BasketNext" %>
