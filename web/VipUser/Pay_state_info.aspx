<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pay_state_info.aspx.cs" Inherits="Vipuser_Pay_state_info" %>
