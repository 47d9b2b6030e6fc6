<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="my_collect_list.aspx.cs" Inherits="VipUser_my_collect_list" %>
