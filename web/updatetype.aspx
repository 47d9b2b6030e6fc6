<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="updatetype.aspx.cs" Inherits="updatetype" %>
