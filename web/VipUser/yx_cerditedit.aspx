<%@ Page Language="C#" %>
<html><body>评价成功 <a href="yx_cerdpj.aspx">返回</a></body></html>
