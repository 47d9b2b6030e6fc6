<%@ Page Language="C#" %>
<html><body>帐户余额不足，请先充值。</body></html>
