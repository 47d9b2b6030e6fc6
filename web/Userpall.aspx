<%@ Page Language="C#" %>
<a href="UserDetail.aspx">我的标记</a>
