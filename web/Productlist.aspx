<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Productlist.aspx.cs" Inherits="Productlist" %>
