<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="Admin_index" %>
<html><head><title>管理登录</title></head><body>
<form method="post" action="index.aspx"><input type="hidden" name="Flag" value="Login">
用户名 <input name="username"> 密码 <input type="password" name="password"> 验证码 <input name="code1" size="4"> <img src="Image.aspx"> <input type="submit" value="登录"></form>
</body></html>
