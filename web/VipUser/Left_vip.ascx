<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Left_vip.ascx.cs" Inherits="VipUser_Left_vip" %>
<ul>
<asp:Literal ID="Li_sq" runat="server" /><asp:Literal ID="Li_dj" runat="server" />
<li><asp:HyperLink ID="HyperLink1" runat="server" Text="我的店铺" /></li>
<asp:Panel ID="mg" runat="server">
<li><asp:HyperLink ID="HL_Consume" runat="server" Text="消费记录" /></li>
<li><asp:HyperLink ID="Hl_sell" runat="server" Text="发布商品" /></li>
<li><asp:HyperLink ID="HL_selling" runat="server" Text="出售中的商品" /></li>
<li><asp:HyperLink ID="hl_depot" runat="server" Text="仓库中的商品" /></li>
<li><asp:HyperLink ID="hl_BatchInduction" runat="server" Text="批量导入" /></li>
<li><asp:HyperLink ID="Hl_Wfk" runat="server" Text="等待买家付款" /></li>
<li><asp:HyperLink ID="hl_ddfh" runat="server" Text="等待发货" /></li>
<li><asp:HyperLink ID="Hl_ddqr" runat="server" Text="等待买家确认" /></li>
<li><asp:HyperLink ID="HL_over" runat="server" Text="交易成功" /></li>
<li><asp:HyperLink ID="Hl_close" runat="server" Text="交易关闭" /></li>
<li><asp:HyperLink ID="Hl_base" runat="server" Text="店铺设置" /></li>
<li><asp:HyperLink ID="HL_notice" runat="server" Text="店铺公告" /></li>
<li><asp:HyperLink ID="hl_but" runat="server" Text="店铺推荐" /></li>
<li><asp:HyperLink ID="hl_Style" runat="server" Text="店铺风格" /></li>
<li><asp:HyperLink ID="HL_Link" runat="server" Text="友情链接" /></li>
<li><asp:HyperLink ID="Hl_dy" runat="server" Text="店铺导航" /></li>
<li><asp:HyperLink ID="Hl_ly" runat="server" Text="买家留言" /></li>
<li><asp:HyperLink ID="Hl_bank" runat="server" Text="银行账户" /></li>
<li id="LI7" runat="server"><asp:HyperLink ID="Hl_zhifu" runat="server" Text="支付宝" /></li>
<li id="LI8" runat="server"><asp:HyperLink ID="Hl_wy" runat="server" Text="网银在线" /></li>
<li id="LI9" runat="server"><asp:HyperLink ID="Hl_caifu" runat="server" Text="财付通" /></li>
<li id="LI1" runat="server"><asp:HyperLink ID="Hl_gf" runat="server" Text="官方担保" /></li>
<li id="LI11" runat="server"><asp:HyperLink ID="Hl_hd" runat="server" Text="货到付款" /></li>
<li id="LI12" runat="server"><asp:HyperLink ID="Hl_kd" runat="server" Text="款到发货" /></li>
</asp:Panel>
</ul>
