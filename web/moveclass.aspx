<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="moveclass.aspx.cs" Inherits="moveclass" %>
