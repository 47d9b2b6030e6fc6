<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="VipReg.aspx.cs" Inherits="VipUser_VipReg" %>
