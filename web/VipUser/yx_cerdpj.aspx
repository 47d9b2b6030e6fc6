<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="yx_cerdpj.aspx.cs" Inherits="VipUser_yx_cerdpj" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc" %>
<uc:Top_vip ID="top_vip1" runat="server" />
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server" Visible="false">评价卖家
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate><%#Server.HtmlEncode(Convert.ToString(Eval("yx_proname")))%> <a href="?action=pj&orderid=<%#Eval("yx_id")%>">评价</a></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<cc1:WebPager ID="WebPager1" runat="server" OnPageChanged="WebPager1_PageChanged" /></asp:Panel>
<asp:Panel ID="Panel3" runat="server" Visible="false">评价买家
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate><%#Server.HtmlEncode(Convert.ToString(Eval("yx_proname")))%> <a href="?action=pj2&orderid=<%#Eval("yx_id")%>">评价</a></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<cc1:WebPager ID="WebPager2" runat="server" OnPageChanged="WebPager2_PageChanged" /></asp:Panel>
</form>
<asp:Panel ID="Panel2" runat="server" Visible="false"><form method="post" action="yx_cerdpj.aspx?action=Add"><%=addssband()%>卖家 <asp:Label ID="Label1" runat="server" /> 商品 <asp:Label ID="Label2" runat="server" />
<select name="YX_pjtype"><option>好评</option><option>中评</option><option>差评</option></select> <input name="YX_sellcontent"> <input type="submit" value="评价"></form></asp:Panel>
<asp:Panel ID="Panel4" runat="server" Visible="false"><form method="post" action="yx_cerdpj.aspx?action=Add2"><%=addssband2()%>买家 <asp:Label ID="Label3" runat="server" /> 商品 <asp:Label ID="Label4" runat="server" />
<select name="YX_pjtype"><option>好评</option><option>中评</option><option>差评</option></select> <input name="YX_sellcontent"> <input type="submit" value="评价"></form></asp:Panel>
