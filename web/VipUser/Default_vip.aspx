<%@ Page Language="C#" %>
<a href="Managevip_index.aspx">会员中心</a>
