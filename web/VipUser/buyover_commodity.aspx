<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="buyover_commodity.aspx.cs" Inherits="VipUser_buyover_commodity" %>
