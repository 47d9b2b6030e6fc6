<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Yx_ProVipInfo.aspx.cs" Inherits="VipUser_Yx_ProVipInfo" %>
