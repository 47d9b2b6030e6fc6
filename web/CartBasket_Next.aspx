<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CartBasket_Next.aspx.cs" Inherits="CartBasket_Next" %>
