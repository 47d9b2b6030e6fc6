<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_ModiPass.aspx.cs" Inherits="VipUser_Yx_ModiPass" %>
