<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Managevip_index.aspx.cs" Inherits="VipUser_Managevip_index" %>
