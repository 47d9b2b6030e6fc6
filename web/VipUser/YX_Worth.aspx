<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_Worth.aspx.cs" Inherits="VipUser_YX_Worth" %>
