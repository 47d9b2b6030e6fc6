<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="update_02.aspx.cs" Inherits="update_02" %>
