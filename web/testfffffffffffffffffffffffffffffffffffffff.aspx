<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="testfffffffffffffffffffffffffffffffffffffff.aspx.cs" Inherits="testfffffffffffffffffffffffffffffffffffffff" %>
