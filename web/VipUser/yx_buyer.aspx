<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="yx_buyer.aspx.cs" Inherits="VipUser_yx_buyer" %>
