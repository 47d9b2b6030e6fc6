<%@ Page Language="C#" %>
商品评论管理
