<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_SecondArea.aspx.cs" Inherits="VipUser_YX_SecondArea" %>
