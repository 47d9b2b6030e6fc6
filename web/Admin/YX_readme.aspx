<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="YX_readme.aspx.cs" Inherits="Admin_YX_readme" %>
<html>
<head><title>使用帮助</title></head>
<body>
<h3>使用帮助</h3>
<p>频道管理：添加频道、编辑频道、管理频道模板和文章分类。</p>
<p>系统管理：管理员、权限、登录日志、图片管理。</p>
<p>网站设置：友情链接、投诉举报、在线调查、支付方式、在线客服。</p>
</body>
</html>
