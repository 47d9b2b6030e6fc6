<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Left_vip.ascx.cs" Inherits="VipUser_Left_vip" %>
