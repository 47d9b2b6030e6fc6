<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QueHuo.aspx.cs" Inherits="QuHuo" %>
