<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="yx_cerdpj.aspx.cs" Inherits="VipUser_yx_cerdpj" %>
