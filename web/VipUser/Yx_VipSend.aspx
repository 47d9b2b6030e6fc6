<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_VipSend.aspx.cs" Inherits="VipUser_Yx_VipSend" %>
