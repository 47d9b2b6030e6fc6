<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sendemall.aspx.cs" Inherits="sendemall" %>
