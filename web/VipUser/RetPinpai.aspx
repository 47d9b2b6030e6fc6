<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RetPinpai.aspx.cs" Inherits="VipUser_RetPinpai" %>
