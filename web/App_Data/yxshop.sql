-- yxshop database (SQL Server): tables, procedures and the rows a fresh site starts with
CREATE TABLE [YX_UserInfo] (YX_UserID int IDENTITY(1,1) PRIMARY KEY, YX_User varchar(50) NOT NULL, YX_UserRank int DEFAULT (0), YX_UserPassWd varchar(50), YX_NickName varchar(50), YX_UserPwdQuestion varchar(100), YX_UserAnswer varchar(100), YX_UserEmail varchar(50), YX_Area varchar(50), YX_UserQQ varchar(50), YX_SHE int DEFAULT (0), yx_sf varchar(50), yx_cs varchar(50), YX_UserBrithday varchar(50), YX_UserHttp varchar(100), YX_Mobel varchar(50), YX_UserMSN varchar(50), YX_UserCode varchar(50), YX_UserSex int DEFAULT (0), YX_UserTel varchar(50), YX_UserTname varchar(50), YX_UserAddr varchar(200), YX_ProductAddr varchar(50), YX_ProductEmail varchar(50), YX_ProductCode varchar(50), YX_ProductTel varchar(50), YX_ProductPerson varchar(50), YX_Money money DEFAULT (0), YX_credit int DEFAULT (0), YX_bcredit int DEFAULT (0), YX_JF float DEFAULT (0), YX_LoginNum int DEFAULT (0), YX_LoginTime datetime DEFAULT (getdate()), YX_LoginIP varchar(50), YX_RegTime datetime DEFAULT (getdate()), photo varchar(200), YX_SfzPic varchar(200), YX_Authentication int DEFAULT (0), YX_ShopOkDay int DEFAULT (0))
GO
CREATE TABLE [YX_Shop] (YX_ShopID int IDENTITY(1,1) PRIMARY KEY, YX_SHOPUserID int, YX_SHOPUser varchar(50), YX_SHOPName varchar(100), YX_SHOPFlag int DEFAULT (0), YX_Stat int DEFAULT (0), YX_ShopClass int DEFAULT (0), YX_ShopDj int DEFAULT (1), YX_GuaStart int DEFAULT (0), YX_ShopContent text, YX_ShopTemplate int DEFAULT (1), YX_ShopLogo varchar(200), YX_ADTitle varchar(100), YX_ADTel varchar(50), YX_ADText text, YX_ADType int DEFAULT (0), YX_ADdisplay int DEFAULT (0), YX_BanerContent text, YX_Notice text, YX_CreateShopTime datetime DEFAULT (getdate()))
GO
CREATE TABLE [YX_SHOPClass] (YX_SHOPClassid int IDENTITY(1,1) PRIMARY KEY, YX_SHOPName varchar(50), yx_userid int)
GO
CREATE TABLE [YX_ShopLink] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_UserID int, YX_SetUsername varchar(50), YX_SetShopName varchar(100))
GO
CREATE TABLE [YX_ShopTemplate] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_Cssname varchar(50), YX_Default int DEFAULT (0))
GO
CREATE TABLE [YX_Store] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_Name varchar(50))
GO
CREATE TABLE [YX_BankCard] (YX_ID int IDENTITY(1,1) PRIMARY KEY, yx_userid int, yx_bankname varchar(50), yx_cardno varchar(50), yx_name varchar(50))
GO
CREATE TABLE [YX_Onlinepayment] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_HankName varchar(50), YX_HankXX varchar(100), YX_HankUser varchar(100), YX_AdiUser varchar(100), YX_HankOk int DEFAULT (0), YX_userid int DEFAULT (0), YX_CaiFuTongUser varchar(100), YX_CaiFuTongKey varchar(100), YX_CaiFuTongZH varchar(100))
GO
CREATE TABLE [YX_Zffs] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_Type int DEFAULT (0), YX_fs varchar(200), YX_State int DEFAULT (0))
GO
CREATE TABLE [YX_Lp] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_LpName varchar(50), YX_LpPic varchar(200), YX_LpPrie money DEFAULT (0), YX_LpJF float DEFAULT (0), YX_LpNum int DEFAULT (0))
GO
CREATE TABLE [YX_OKJP] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_UserName varchar(50), YX_JPPic varchar(50), YX_JPName varchar(50), YX_JF float DEFAULT (0), YX_LpStat int DEFAULT (0))
GO
CREATE TABLE [YX_Promanger] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_userid int, yx_userproname varchar(50), yx_userprotel varchar(50), yx_userproaddress varchar(200), yx_userpropost varchar(50), yx_userpromoble varchar(50))
GO
CREATE TABLE [YX_Product] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_UserID int, YX_ProductName varchar(100), YX_Class int DEFAULT (0), YX_shopclassid int DEFAULT (0), YX_PinPai int DEFAULT (0), YX_Prosxid varchar(200), YX_proskin int DEFAULT (0), YX_ProPrice money DEFAULT (0), YX_BMa varchar(50), YX_Spic varchar(200), YX_Bpic varchar(200), YX_ProCon text, YX_ProXXCon text, YX_ProDw varchar(20), YX_ProWeight float DEFAULT (0), YX_ProDZ varchar(200), YX_KcNum int DEFAULT (0), YX_XSNum int DEFAULT (0), YX_ViewNum int DEFAULT (0), YX_Veri int DEFAULT (0), YX_AddTime datetime DEFAULT (getdate()), YX_Proyxq int DEFAULT (0), YX_progmfs int DEFAULT (0), YX_gmcount int DEFAULT (0), YX_projjfd money DEFAULT (0), YX_Projjpd money DEFAULT (0), YX_jyfs int DEFAULT (0), YX_Projyfs int DEFAULT (0), YX_yhdyf int DEFAULT (0), YX_Proyfdyf int DEFAULT (0), YX_py money DEFAULT (0), YX_kd money DEFAULT (0), YX_EMS money DEFAULT (0), YX_Probx int DEFAULT (0), YX_Procs int DEFAULT (0), YX_Prohp int DEFAULT (0), YX_Prosf int DEFAULT (0), YX_Proyb int DEFAULT (0), YX_sptj int DEFAULT (0), YX_openstart int DEFAULT (0))
GO
CREATE TABLE [YX_BuyProduct] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_UserID int, YX_ProductName varchar(100), YX_Class int DEFAULT (0), YX_shopclassid int DEFAULT (0), YX_PinPai int DEFAULT (0), YX_Prosxid varchar(200), YX_proskin int DEFAULT (0), YX_ProPrice money DEFAULT (0), YX_BMa varchar(50), YX_Spic varchar(200), YX_Bpic varchar(200), YX_ProCon text, YX_ProXXCon text, YX_ProDw varchar(20), YX_ProWeight float DEFAULT (0), YX_ProDZ varchar(200), YX_KcNum int DEFAULT (0), YX_XSNum int DEFAULT (0), YX_ViewNum int DEFAULT (0), YX_Veri int DEFAULT (0), YX_AddTime datetime DEFAULT (getdate()), YX_Proyxq int DEFAULT (0), YX_progmfs int DEFAULT (0), YX_gmcount int DEFAULT (0), YX_projjfd money DEFAULT (0), YX_Projjpd money DEFAULT (0), YX_jyfs int DEFAULT (0), YX_Projyfs int DEFAULT (0), YX_yhdyf int DEFAULT (0), YX_Proyfdyf int DEFAULT (0), YX_py money DEFAULT (0), YX_kd money DEFAULT (0), YX_EMS money DEFAULT (0), YX_Probx int DEFAULT (0), YX_Procs int DEFAULT (0), YX_Prohp int DEFAULT (0), YX_Prosf int DEFAULT (0), YX_Proyb int DEFAULT (0), YX_sptj int DEFAULT (0), YX_openstart int DEFAULT (0))
GO
CREATE TABLE [YX_OrderForm] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_OrderFormID varchar(50), YX_ProID int DEFAULT (0), YX_ProName varchar(50), YX_UserID int DEFAULT (0), YX_ReUserID int DEFAULT (0), YX_OrderUser varchar(50), YX_SumPrice money DEFAULT (0), YX_SumCount int DEFAULT (0), YX_SumWB money DEFAULT (0), YX_OrderDate datetime DEFAULT (getdate()), YX_RGoodsUser varchar(50), YX_RGoodsEmail varchar(50), YX_RGoodsTel varchar(50), yx_userpromoble varchar(50), YX_RGoodsAddr varchar(50), YX_RGoodsCode varchar(50), YX_RGoodsFY varchar(50), YX_DGoodsType int DEFAULT (0), YX_DGoodsPrice float DEFAULT (0), YX_PaymentType varchar(50), YX_PaymentPrice float DEFAULT (0), YX_Ok int DEFAULT (0), YX_OrderStart int DEFAULT (0), yx_orderdis int DEFAULT (0), yx_zfType int DEFAULT (0), yx_zfborderid varchar(50), yx_ispj int DEFAULT (0), yx_ispj2 int DEFAULT (0))
GO
CREATE TABLE [YX_Shoping] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_OrderID varchar(50), YX_User varchar(50), YX_ProBianMa varchar(50), YX_ProName varchar(50), YX_ProID smallint, YX_OrderProNum smallint, YX_Price float DEFAULT (0), YX_ShopPrice float DEFAULT (0), YX_OrderAddtime datetime DEFAULT (getdate()))
GO
CREATE TABLE [YX_PostForm] (YX_ID int IDENTITY(1,1) PRIMARY KEY, yx_orderid nvarchar(50), yx_fhsj datetime, yx_dhsj datetime, yx_ydgs varchar(50), yx_lxfs varchar(50), yx_kddh varchar(50), yx_kdgsdh varchar(50), yx_msdh varchar(50), yx_bz varchar(200))
GO
CREATE TABLE [YX_Paipai] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_orderformid varchar(200), yx_proid int, yx_proname varchar(50), yx_userid int, yx_reuserid int, yx_reusercj money DEFAULT (0), yx_sumcount int DEFAULT (0), yx_orderstart int DEFAULT (0), yx_adddate datetime DEFAULT (getdate()), YX_RGoodsUser varchar(50), yx_userpromoble varchar(50), YX_RGoodsTel varchar(50), YX_RGoodsAddr varchar(50), YX_RGoodsCode varchar(50), YX_DGoodsType varchar(50), YX_DGoodsPrice float DEFAULT (0), YX_EndDate datetime)
GO
CREATE TABLE [YX_jppro] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_proid int, yx_reusercj money DEFAULT (0), yx_reuserid int, YX_paimaizt int DEFAULT (0), yx_ok int DEFAULT (0), yx_enddate datetime DEFAULT (getdate()))
GO
CREATE TABLE [YX_Collection] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_CollUser varchar(50), YX_CollName varchar(50), YX_CollID smallint, YX_CollTime datetime DEFAULT (getdate()), YX_TypeClass int DEFAULT (0))
GO
CREATE TABLE [YX_Sell] (yx_id int IDENTITY(1,1) PRIMARY KEY, YX_UserID int, YX_ProID int, YX_SellUserID int, YX_SellContent varchar(200), YX_SellType int DEFAULT (0), YX_PjType varchar(50), yx_lxfs varchar(200), yx_fhsj varchar(200), yx_xfcd varchar(200), yx_ddzt varchar(200), yx_thfw varchar(200), YX_SellDate datetime DEFAULT (getdate()))
GO
CREATE TABLE [YX_Vote] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_voidType int DEFAULT (0), YX_SellUser int, YX_ProID int DEFAULT (0), YX_maiuser int, YX_VoteContent text, YX_VoteTiem datetime DEFAULT (getdate()), YX_hfContent varchar(500), YX_VoidhfTime datetime)
GO
CREATE TABLE [YX_Matches] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_DowryType varchar(50), YX_QdWeight float DEFAULT (0), YX_Qdprice money DEFAULT (0), YX_XFDW money DEFAULT (0))
GO
CREATE TABLE [yx_rui] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_orderid varchar(50), yx_start int DEFAULT (0))
GO
CREATE TABLE [yx_worth] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_orderid varchar(50), yx_start int DEFAULT (0))
GO
CREATE TABLE [QueHuo] (ID int IDENTITY(1,1) PRIMARY KEY, ProclassClass1 varchar(50), ProName1 varchar(100), ProclassClass2 varchar(50), ProName2 varchar(100), ProclassClass3 varchar(50), ProName3 varchar(100), ProclassClass4 varchar(50), ProName4 varchar(100), ProclassClass5 varchar(50), ProName5 varchar(100), PresonName varchar(50), Tel varchar(50), email varchar(50))
GO
CREATE TABLE [TanGou] (ID int IDENTITY(1,1) PRIMARY KEY, ProInfo varchar(50), Plany_Num int, Plany_Price varchar(50), ComPany_Name varchar(50), ComPany_Person varchar(50), ComPany_Email varchar(50), ComPany_Tel varchar(50), ComPany_Post varchar(50), ComPany_ddr varchar(50), Content varchar(500), Pro_ID int)
GO
CREATE TABLE [YX_ProductClass] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_ClassName varchar(50), YX_ParentID int DEFAULT (0), YX_ParentPath varchar(200), YX_DePath int DEFAULT (0), YX_RootID int DEFAULT (0), YX_Child int DEFAULT (0), YX_OrderID int DEFAULT (0))
GO
CREATE TABLE [YX_Article_CMSClass] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_ClassName varchar(50), YX_ChannelClass int DEFAULT (0), YX_ParentID int DEFAULT (0), YX_ParentPath varchar(200), YX_DePath int DEFAULT (0), YX_RootID int DEFAULT (0), YX_Child int DEFAULT (0), YX_OrderID int DEFAULT (0), YX_PrevID int DEFAULT (0), YX_NextID int DEFAULT (0))
GO
CREATE TABLE [YX_NewsClass] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_ClassName varchar(50), YX_ParentID int DEFAULT (0), YX_ParentPath varchar(200), YX_DePath int DEFAULT (0), YX_RootID int DEFAULT (0), YX_Child int DEFAULT (0), YX_OrderID int DEFAULT (0))
GO
CREATE TABLE [YX_Area] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_AreaName varchar(50), YX_ParentID int DEFAULT (0))
GO
CREATE TABLE [YX_Prosx] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_Name varchar(50), YX_ParentID int DEFAULT (0), YX_ClassID int DEFAULT (0))
GO
CREATE TABLE [YX_Pinpai] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_PinpaiName varchar(50), yx_pinpaipic varchar(200))
GO
CREATE TABLE [YX_Proskin] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_SkinName varchar(50), YX_SkinContent varchar(200), YX_Default int DEFAULT (0))
GO
CREATE TABLE [YX_Channel] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_ChannelName varchar(50), YX_ChannelExc varchar(200), YX_ChannelType int DEFAULT (0), YX_ChannelMode int DEFAULT (0), YX_ChannelDir varchar(10), YX_ChannelStat int DEFAULT (0), YX_ChannelUrl varchar(50), YX_Template int DEFAULT (0))
GO
CREATE TABLE [YX_Template] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_template_name varchar(50), yx_template_selectedflag int DEFAULT (0))
GO
CREATE TABLE [YX_CMSModel] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_TemplateType smallint DEFAULT (0), YX_CMSModelName varchar(50), YX_CMSType varchar(50), YX_CMSSM varchar(50), YX_CMSContent text, ChannelID smallint DEFAULT (0))
GO
CREATE TABLE [YX_ModCms] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_modcmsname varchar(50), yx_modcmscode text, YX_TemplateType int DEFAULT (0))
GO
CREATE TABLE [YX_CmsArticle] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_ChannelID int DEFAULT (0), YX_NewsClass int DEFAULT (0), YX_NewsTitle varchar(200), YX_Content text, yx_zuoze varchar(50), YX_PicUrl varchar(200), YX_ShowPic int DEFAULT (0), YX_Addtime datetime DEFAULT (getdate()), YX_ViewNum int DEFAULT (0), YX_NewsSH int DEFAULT (0), YX_Stat1 int DEFAULT (0), YX_Stat2 int DEFAULT (0), YX_Stat3 int DEFAULT (0), default_html int DEFAULT (0))
GO
CREATE TABLE [yx_labewrite] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_name varchar(50), yx_type int DEFAULT (0), yx_value text)
GO
CREATE TABLE [yx_labeviwe] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_bigid int DEFAULT (0), yx_paretid int DEFAULT (0), yx_name varchar(50), yx_value varchar(500), yx_tpye int DEFAULT (0))
GO
CREATE TABLE [YX_PageType] (YX_ID int IDENTITY(1,1) PRIMARY KEY, Page_Type varchar(50), Page_TypeValue varchar(50))
GO
CREATE TABLE [YX_WebInfo] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_WebName varchar(100), YX_WebUrl varchar(200), YX_Email varchar(100), YX_Email_Server varchar(100), YX_Email_User varchar(100), YX_Email_Pwd varchar(100), YX_Send int DEFAULT (0), YX_regmailTitle varchar(200), YX_regmail text, YX_BuyMail text, YX_SellMail text, YX_BBSOpen int DEFAULT (0), YX_GuaOpen int DEFAULT (0), YX_JackClose text, YX_ArticleNum int DEFAULT (0), YX_Top int DEFAULT (0), YX_Foot int DEFAULT (0))
GO
CREATE TABLE [YX_UserParameter] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_UserReg int DEFAULT (0), YX_UserVer int DEFAULT (0), YX_SenderEmail int DEFAULT (0))
GO
CREATE TABLE [YX_Manage] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_AdminUser varchar(20), YX_Pwd varchar(50), YX_Diction varchar(50), YX_Stat int DEFAULT (0), YX_Num int DEFAULT (0), YX_LoginTime datetime DEFAULT (getdate()))
GO
CREATE TABLE [YX_LoginInfo] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_AdminUser varchar(50), YX_Pwd varchar(50), YX_LoginTime datetime DEFAULT (getdate()), YX_LoginIP varchar(50), YX_LoginSuccess int DEFAULT (0))
GO
CREATE TABLE [YX_Link] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_WebName varchar(50), YX_Type smallint DEFAULT (0), YX_Url varchar(50), YX_Logo varchar(50), YX_Ver smallint DEFAULT (0), YX_UserType varchar(50))
GO
CREATE TABLE [YX_TS] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_userid int, yx_proid int DEFAULT (0), yx_tsuserid int DEFAULT (0), yx_tscontent text, yx_tszt int DEFAULT (0), yx_tsjg varchar(50))
GO
CREATE TABLE [YX_TSType] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_TypeName varchar(50))
GO
CREATE TABLE [YX_Inves] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_InvesName varchar(50), YX_OkNum int DEFAULT (0))
GO
CREATE TABLE [Yx_Messages] (Yx_ID int IDENTITY(1,1) PRIMARY KEY, Yx_SendID int, Yx_UserName varchar(50), Yx_GetID int DEFAULT (0), Yx_Title varchar(100), Yx_Content text, Yx_Time datetime DEFAULT (getdate()), Yx_IsRead int DEFAULT (0), Yx_Hf int DEFAULT (0), Yx_Back text)
GO
CREATE TABLE [Yx_PingLun] (YX_ID int IDENTITY(1,1) PRIMARY KEY, Yx_UserName varchar(50), Yx_Email varchar(50), Yx_Number varchar(10), Yx_Content varchar(500), YX_MID varchar(10), Yx_ProName varchar(50), Yx_Reply varchar(500), Yx_Time datetime DEFAULT (getdate()))
GO
CREATE TABLE [YX_Mailsubscribe] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_mail varchar(100))
GO
CREATE TABLE [YX_Mark] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_userid int, yx_classid int, yx_name varchar(50))
GO
CREATE TABLE [YX_MSN] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_MSNID varchar(50), YX_Name varchar(50), YX_Exc varchar(50))
GO
CREATE TABLE [YX_MYT] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_MYTID varchar(50), YX_MYTName varchar(50), YX_MYTExe varchar(50))
GO
CREATE TABLE [Yx_QQ] (YX_ID int IDENTITY(1,1) PRIMARY KEY, Yx_QQ varchar(50), Yx_Title varchar(50), Yx_Tel varchar(50), Yx_Email varchar(50))
GO
CREATE TABLE [dnt_users] (uid int IDENTITY(1,1) PRIMARY KEY, username varchar(50), password varchar(50), groupid int DEFAULT (0), regip varchar(50), oltime int DEFAULT (0), email varchar(50), sigstatus int DEFAULT (0), pmsound varchar(50), showemail int DEFAULT (0), newsletter int DEFAULT (0), newpm int DEFAULT (0), newpmcount int DEFAULT (0), onlinestate int DEFAULT (0), lastip varchar(50), lastvisit datetime, posts int DEFAULT (0), credits int DEFAULT (0))
GO
CREATE TABLE [dnt_userfields] (uid int NOT NULL PRIMARY KEY)
GO
CREATE TABLE [dnt_statistics] (totalusers int DEFAULT (0), lastusername varchar(50), lastuserid int DEFAULT (0), highestonlineusercount int DEFAULT (0), highestonlineusertime datetime)
GO
CREATE TABLE [dnt_online] (olid int NOT NULL PRIMARY KEY, userid int, username varchar(50), ip varchar(50), action int DEFAULT (0), forumid int DEFAULT (0), logintime datetime, lastupdatetime datetime)
GO
CREATE TABLE [dnt_failedlogins] (ip varchar(50) NOT NULL PRIMARY KEY, errcount int DEFAULT (0), lastupdate datetime)
GO
CREATE TABLE [YX_Profile] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_UserName nvarchar(256) NOT NULL, YX_Data ntext)
GO
CREATE PROCEDURE YX_CMSAddChannel @YX_ChannelName varchar(50), @YX_ChannelExc varchar(100), @YX_ChannelType int, @YX_ChannelMode int, @YX_ChannelDir varchar(10), @YX_ChannelStat int, @YX_ChannelUrl varchar(50), @YX_Template varchar(50) AS BEGIN INSERT INTO YX_Channel (YX_ChannelName, YX_ChannelExc, YX_ChannelType, YX_ChannelMode, YX_ChannelDir, YX_ChannelStat, YX_ChannelUrl, YX_Template) VALUES (@YX_ChannelName, @YX_ChannelExc, @YX_ChannelType, @YX_ChannelMode, @YX_ChannelDir, @YX_ChannelStat, @YX_ChannelUrl, @YX_Template); END
GO
CREATE PROCEDURE ShowSql @str varchar(8000) AS BEGIN exec(@str); END
GO
CREATE PROCEDURE Pro_ShopProClass @Uid int AS BEGIN SELECT YX_SHOPClassid, YX_SHOPName FROM YX_SHOPClass WHERE yx_userid=@Uid ORDER BY YX_SHOPClassid; END
GO
CREATE PROCEDURE Proc_ShopLink @Uid int AS BEGIN SELECT YX_SetUsername, YX_SetShopName FROM YX_ShopLink WHERE YX_UserID=@Uid ORDER BY YX_ID; END
GO
CREATE PROCEDURE ShowVote @Uid int AS BEGIN SELECT * FROM YX_Vote WHERE YX_SellUser=@Uid ORDER BY YX_ID DESC; END
GO
CREATE PROCEDURE GetMentList @TempID int AS BEGIN SELECT * FROM YX_Channel WHERE YX_Template=@TempID ORDER BY YX_ID; END
GO
INSERT INTO YX_WebInfo (YX_ID, YX_WebName, YX_WebUrl, YX_Email, YX_Email_Server, YX_Email_User, YX_Email_Pwd, YX_Send, YX_regmailTitle, YX_regmail, YX_BuyMail, YX_SellMail, YX_BBSOpen, YX_GuaOpen, YX_JackClose, YX_ArticleNum, YX_Top, YX_Foot) VALUES (1, '易想商城', 'http://127.0.0.1:8080/', 'shop@localhost', '127.0.0.1:2525', 'shop@localhost', 'shop', 1, '欢迎注册易想商城', '感谢您注册易想商城。', '您在易想商城有一笔新的订单。', '您在易想商城的商品已售出。', 0, 1, '网站维护中，请稍后访问。', 10, 1, 2)
GO
INSERT INTO YX_UserParameter (YX_ID, YX_UserReg, YX_UserVer, YX_SenderEmail) VALUES (1, 1, 1, 1)
GO
INSERT INTO YX_Onlinepayment (YX_ID, YX_HankName, YX_HankXX, YX_HankUser, YX_AdiUser, YX_HankOk, YX_userid) VALUES (1, '支付宝', '', '', '', 0, 0)
GO
INSERT INTO YX_Onlinepayment (YX_ID, YX_HankName, YX_HankXX, YX_HankUser, YX_AdiUser, YX_HankOk, YX_userid) VALUES (2, '网银在线', '', '', '', 0, 0)
GO
INSERT INTO YX_Onlinepayment (YX_ID, YX_HankName, YX_HankXX, YX_HankUser, YX_AdiUser, YX_HankOk, YX_userid) VALUES (11, '财付通', '', '', '', 0, 0)
GO
INSERT INTO YX_Zffs (YX_ID, YX_Type, YX_fs, YX_State) VALUES (1, 0, '官方担保', 1)
GO
INSERT INTO YX_Zffs (YX_ID, YX_Type, YX_fs, YX_State) VALUES (2, 1, '货到付款', 1)
GO
INSERT INTO YX_Zffs (YX_ID, YX_Type, YX_fs, YX_State) VALUES (3, 2, '款到发货', 1)
GO
INSERT INTO YX_Manage (YX_ID, YX_AdminUser, YX_Pwd, YX_Diction, YX_Stat, YX_Num) VALUES (1, 'admin', '7FEF6171469E80D32C0559F88B377245', '1|1|1|1|1|1|1|1|1', 0, 0)
GO
INSERT INTO YX_Template (yx_id, yx_template_name, yx_template_selectedflag) VALUES (1, '默认模板', 1)
GO
INSERT INTO YX_Store (YX_ID, YX_Name) VALUES (1, '普通店铺')
GO
INSERT INTO YX_ShopTemplate (YX_ID, YX_Cssname, YX_Default) VALUES (1, 'default', 1)
GO
INSERT INTO YX_Proskin (YX_ID, YX_SkinName, YX_SkinContent, YX_Default) VALUES (1, '默认风格', 'skin2', 1)
GO
INSERT INTO YX_TSType (YX_ID, YX_TypeName) VALUES (1, '举报')
GO
-- seed: catalogue (a seller with an open shop, categories, products, news) that the storefront, shop and order jobs share
INSERT INTO [YX_UserInfo] (YX_UserID, YX_User, YX_UserPassWd, YX_NickName, YX_UserPwdQuestion, YX_UserAnswer, YX_UserEmail, YX_Area, YX_SHE, YX_UserTname, YX_UserTel, YX_UserAddr, YX_Money) VALUES (1, 'seller', '7FB68603A7613DED6553194DC3B3E19E', '卖家', '问题', '答案', 'seller@localhost', '1,2', 1, '张三', '01012345678', '北京市', 1000)
INSERT INTO [YX_Area] (YX_ID, YX_AreaName, YX_ParentID) VALUES (1, '北京', 0)
INSERT INTO [YX_Area] (YX_ID, YX_AreaName, YX_ParentID) VALUES (2, '北京市', 1)
INSERT INTO [YX_ProductClass] (YX_ID, YX_ClassName, YX_ParentID, YX_ParentPath, YX_DePath, YX_RootID, YX_Child, YX_OrderID) VALUES (1, '数码产品', 0, '0', 0, 1, 1, 1)
INSERT INTO [YX_ProductClass] (YX_ID, YX_ClassName, YX_ParentID, YX_ParentPath, YX_DePath, YX_RootID, YX_Child, YX_OrderID) VALUES (2, '手机', 1, '0,1', 1, 1, 0, 1)
INSERT INTO [YX_Shop] (YX_ShopID, YX_SHOPUserID, YX_SHOPUser, YX_SHOPName, YX_SHOPFlag, YX_Stat, YX_ShopClass, YX_ShopDj, YX_ShopContent, YX_ShopTemplate, YX_Notice) VALUES (1, 1, 'seller', '数码小店', 1, 1, 1, 1, '本店出售数码产品', 1, '欢迎光临')
INSERT INTO [YX_SHOPClass] (YX_SHOPClassid, YX_SHOPName, yx_userid) VALUES (1, '手机', 1)
INSERT INTO [YX_Pinpai] (YX_ID, YX_PinpaiName) VALUES (1, '易想')
INSERT INTO [YX_Product] (YX_ID, YX_UserID, YX_ProductName, YX_Class, YX_shopclassid, YX_PinPai, YX_ProPrice, YX_BMa, YX_Spic, YX_Bpic, YX_ProCon, YX_ProDw, YX_ProWeight, YX_KcNum, YX_Veri, YX_Proyxq, YX_progmfs, YX_jyfs, YX_py, YX_kd, YX_EMS, YX_sptj) VALUES (1, 1, '易想手机', 2, 1, 1, 999, 'P001', 'YX_UpFile/Small/no.JPG', 'YX_UpFile/no.JPG', '一部好用的手机', '部', 0.5, 10, 1, 30, 0, 0, 10, 15, 20, 1)
INSERT INTO [YX_Product] (YX_ID, YX_UserID, YX_ProductName, YX_Class, YX_shopclassid, YX_PinPai, YX_ProPrice, YX_BMa, YX_Spic, YX_Bpic, YX_ProCon, YX_ProDw, YX_ProWeight, YX_KcNum, YX_Veri, YX_Proyxq, YX_progmfs, YX_jyfs, YX_py, YX_kd, YX_EMS, YX_sptj) VALUES (2, 1, '易想耳机', 2, 1, 1, 99, 'P002', 'YX_UpFile/Small/no.JPG', 'YX_UpFile/no.JPG', '音质清晰的耳机', '副', 0.1, 1, 1, 30, 0, 0, 10, 15, 20, 0)
INSERT INTO [YX_NewsClass] (YX_ID, YX_ClassName, YX_ParentID, YX_ParentPath, YX_RootID) VALUES (1, '商城公告', 0, '0', 1)
INSERT INTO [YX_CmsArticle] (YX_ID, YX_NewsClass, YX_NewsTitle, YX_Content, yx_zuoze, YX_NewsSH) VALUES (1, 1, '商城开业', '易想商城今天开业。', 'admin', 1)
GO
-- seed: channels and articles (channel 1 with a category tree 1 | 10 > 11 > 12, and one approved article)
INSERT INTO [YX_Channel] (YX_ID, YX_ChannelName, YX_ChannelExc, YX_ChannelType, YX_ChannelMode, YX_ChannelDir, YX_ChannelStat, YX_ChannelUrl, YX_Template) VALUES (1, '新闻中心', '商城新闻', 1, 1, 'News', 0, '', 1)
INSERT INTO [YX_Article_CMSClass] (YX_ID, YX_ClassName, YX_ChannelClass, YX_ParentID, YX_ParentPath, YX_DePath, YX_RootID, YX_Child, YX_OrderID, YX_PrevID, YX_NextID) VALUES (1, '公告', 1, 0, '0', 0, 1, 0, 1, 0, 10)
INSERT INTO [YX_Article_CMSClass] (YX_ID, YX_ClassName, YX_ChannelClass, YX_ParentID, YX_ParentPath, YX_DePath, YX_RootID, YX_Child, YX_OrderID, YX_PrevID, YX_NextID) VALUES (10, '资讯', 1, 0, '0', 0, 10, 1, 2, 1, 0)
INSERT INTO [YX_Article_CMSClass] (YX_ID, YX_ClassName, YX_ChannelClass, YX_ParentID, YX_ParentPath, YX_DePath, YX_RootID, YX_Child, YX_OrderID, YX_PrevID, YX_NextID) VALUES (11, '行业', 1, 10, '0,10', 1, 10, 1, 3, 0, 0)
INSERT INTO [YX_Article_CMSClass] (YX_ID, YX_ClassName, YX_ChannelClass, YX_ParentID, YX_ParentPath, YX_DePath, YX_RootID, YX_Child, YX_OrderID, YX_PrevID, YX_NextID) VALUES (12, '手机', 1, 11, '0,10,11', 2, 10, 0, 4, 0, 0)
INSERT INTO [YX_CmsArticle] (YX_ID, YX_ChannelID, YX_NewsClass, YX_NewsTitle, YX_Content, yx_zuoze, YX_Addtime, YX_NewsSH, default_html) VALUES (2, 1, 12, '新机上市', '新款手机今天上市。', 'admin', '2024-01-05 09:07:03', 1, 1)
GO
-- seed: buying (an auction product)
INSERT INTO [YX_Product] (YX_ID, YX_UserID, YX_ProductName, YX_Class, YX_ProPrice, YX_KcNum, YX_Veri, YX_Proyxq, YX_progmfs, YX_projjfd) VALUES (13, 1, '易想相机', 2, 500, 1, 1, 30, 1, 10)
GO
-- seed: orders and payment (a buyer with a balance; products 11 (官方担保) and 111 (网银在线) of the seller; orders 11 and 111 new,
-- 112 completed; the gateway keys of the site (row 2) and of the seller; a top-up record T1; a shipping method)
UPDATE YX_Onlinepayment SET YX_HankXX='sitekey', YX_HankUser='1001', YX_HankOk=1 WHERE YX_ID=2
INSERT INTO YX_Onlinepayment (YX_ID, YX_HankName, YX_HankXX, YX_HankUser, YX_HankOk, YX_userid) VALUES (111, '网银在线', 'sellerkey', '1002', 1, 1)
INSERT INTO [YX_UserInfo] (YX_UserID, YX_User, YX_UserPassWd, YX_UserEmail, YX_SHE, YX_Money) VALUES (11, 'buyer', '82F44B9109F164943B3CC984D244AF3B', 'buyer@localhost', 1, 2000)
INSERT INTO [YX_Product] (YX_ID, YX_UserID, YX_ProductName, YX_ProPrice, YX_KcNum, YX_jyfs) VALUES (11, 1, '担保商品', 100, 10, 3)
INSERT INTO [YX_Product] (YX_ID, YX_UserID, YX_ProductName, YX_ProPrice, YX_KcNum, YX_jyfs) VALUES (111, 1, '网银商品', 100, 10, 5)
INSERT INTO [YX_OrderForm] (YX_ID, YX_OrderFormID, YX_ProID, YX_ProName, YX_UserID, YX_ReUserID, YX_SumPrice, YX_SumCount, YX_DGoodsType, YX_DGoodsPrice, YX_OrderStart) VALUES (11, 'D11', 11, '担保商品', 1, 11, 100, 1, 2, 10, 0)
INSERT INTO [YX_OrderForm] (YX_ID, YX_OrderFormID, YX_ProID, YX_ProName, YX_UserID, YX_ReUserID, YX_SumPrice, YX_SumCount, YX_DGoodsType, YX_DGoodsPrice, YX_OrderStart) VALUES (111, 'D111', 111, '网银商品', 1, 11, 100, 1, 2, 10, 0)
INSERT INTO [YX_OrderForm] (YX_ID, YX_OrderFormID, YX_ProID, YX_ProName, YX_UserID, YX_ReUserID, YX_SumPrice, YX_SumCount, YX_DGoodsType, YX_DGoodsPrice, YX_OrderStart) VALUES (112, 'D112', 11, '担保商品', 1, 11, 100, 1, 2, 10, 5)
INSERT INTO [yx_worth] (yx_id, yx_orderid) VALUES (11, 'T1')
INSERT INTO [YX_Matches] (YX_ID, YX_DowryType, YX_QdWeight, YX_Qdprice, YX_XFDW) VALUES (1, 'EMS', 1, 20, 10)
GO
-- seed: shops (the seller's shop gets its own host name; a second shop; ratings, a shop link and messages)
UPDATE [YX_UserInfo] SET YX_UserRank=2, YX_ShopOkDay=365 WHERE YX_UserID=1
INSERT INTO [YX_UserInfo] (YX_UserID, YX_User, YX_NickName, YX_Area, YX_SHE) VALUES (14, 'shopper', '买家', '1,2', 1)
INSERT INTO [YX_Shop] (YX_ShopID, YX_SHOPUserID, YX_SHOPUser, YX_SHOPName, YX_SHOPFlag, YX_Stat, YX_ShopClass) VALUES (14, 14, 'shopper', '朋友的杂货铺', 1, 1, 1)
INSERT INTO [YX_ShopLink] (YX_ID, YX_UserID, YX_SetUsername, YX_SetShopName) VALUES (14, 1, 'shopper', '朋友的杂货铺')
INSERT INTO [YX_Sell] (yx_id, YX_UserID, YX_ProID, YX_SellUserID, YX_SellContent, YX_SellType, YX_PjType) VALUES (14, 14, 1, 1, '手机很好', 1, '好评')
INSERT INTO [YX_Sell] (yx_id, YX_UserID, YX_ProID, YX_SellUserID, YX_SellContent, YX_SellType, YX_PjType) VALUES (15, 14, 2, 1, '耳机坏了', 1, '差评')
INSERT INTO [YX_Sell] (yx_id, YX_UserID, YX_ProID, YX_SellUserID, YX_SellContent, YX_SellType, YX_PjType) VALUES (16, 14, 1, 1, '发货很快', 2, '好评')
INSERT INTO [YX_Vote] (YX_ID, YX_SellUser, YX_ProID, YX_maiuser, YX_VoteContent, YX_hfContent, YX_VoidhfTime) VALUES (14, 1, 1, 14, '有货吗？', '有货，欢迎选购', getdate())
INSERT INTO [YX_Vote] (YX_ID, YX_SellUser, YX_ProID, YX_maiuser, YX_VoteContent) VALUES (15, 1, 1, 14, '包邮吗？')
GO
-- seed: storefront (two poll options; a member's buy request)
INSERT INTO [YX_Inves] (YX_ID, YX_InvesName) VALUES (12, '满意')
INSERT INTO [YX_Inves] (YX_ID, YX_InvesName) VALUES (121, '不满意')
INSERT INTO [YX_UserInfo] (YX_UserID, YX_User, YX_NickName, YX_SHE) VALUES (12, 'qiugou', '求购者', 1)
INSERT INTO [YX_BuyProduct] (YX_ID, YX_UserID, YX_ProductName, YX_Class, YX_ProPrice, YX_KcNum, YX_Veri, YX_Proyxq, YX_ProCon) VALUES (12, 12, '求购二手手机', 2, 300, 2, 1, 30, '九成新即可')
GO
-- seed: member centre (member 10 'vip' / vip888 with points, an order, buy requests (one expired), ended auction bids, an answered
-- message; gifts 10 (no points) and 101 (100 points))
INSERT INTO [YX_UserInfo] (YX_UserID, YX_User, YX_UserPassWd, YX_UserEmail, YX_SHE, YX_JF) VALUES (10, 'vip', '9B7AF89EC28BD8426FB9558641A0D2E8', 'vip@localhost', 1, 150)
INSERT INTO [YX_OrderForm] (YX_ID, YX_OrderFormID, YX_OrderUser, YX_SumPrice, YX_RGoodsUser, YX_RGoodsAddr, YX_Ok) VALUES (10, 'V10', 'vip', 999, '李四', '上海市', 1)
INSERT INTO [YX_Shoping] (YX_ID, YX_OrderID, YX_User, YX_ProBianMa, YX_ProName, YX_ProID, YX_OrderProNum, YX_Price, YX_ShopPrice) VALUES (10, 'V10', 'vip', 'P001', '易想手机', 1, 1, 999, 999)
INSERT INTO [YX_BuyProduct] (YX_ID, YX_UserID, YX_ProductName, YX_KcNum, YX_Proyxq) VALUES (10, 10, '求购手机', 5, 30)
INSERT INTO [YX_BuyProduct] (YX_ID, YX_UserID, YX_ProductName, YX_KcNum, YX_Proyxq, YX_AddTime) VALUES (101, 10, '求购耳机', 2, 30, '2020-01-01')
INSERT INTO [YX_jppro] (yx_id, yx_proid, yx_reusercj, yx_reuserid, YX_paimaizt, yx_ok, yx_enddate) VALUES (10, 1, 100, 10, 1, 1, '2020-01-01')
INSERT INTO [YX_jppro] (yx_id, yx_proid, yx_reusercj, yx_reuserid, YX_paimaizt, yx_ok, yx_enddate) VALUES (101, 2, 120, 10, 1, 1, '2020-01-01')
INSERT INTO [YX_jppro] (yx_id, yx_proid, yx_reusercj, yx_reuserid, YX_paimaizt, yx_ok, yx_enddate) VALUES (102, 1, 150, 1, 1, 1, '2020-01-01')
INSERT INTO [Yx_Messages] (Yx_ID, Yx_SendID, Yx_UserName, Yx_Title, Yx_Content, Yx_Hf, Yx_Back) VALUES (10, 10, 'vip', '发票', '请开发票', 1, '发票已寄出')
INSERT INTO [YX_Lp] (YX_ID, YX_LpName, YX_LpPic, YX_LpPrie, YX_LpJF, YX_LpNum) VALUES (10, '钥匙扣', '', 5, 0, 9)
INSERT INTO [YX_Lp] (YX_ID, YX_LpName, YX_LpPic, YX_LpPrie, YX_LpJF, YX_LpNum) VALUES (101, '保温杯', '', 50, 100, 9)
GO
-- seed: admin complaints, statistics, review replies (members 91/92, products 91/92; product 91 is in old class 34 of xmbuy)
INSERT INTO YX_UserInfo (YX_UserID, YX_User) VALUES (91, 'tsbuyer')
GO
INSERT INTO YX_UserInfo (YX_UserID, YX_User) VALUES (92, 'tsseller')
GO
INSERT INTO YX_Product (YX_ID, YX_UserID, YX_ProductName, YX_Class, YX_XSNum, YX_ViewNum, YX_Veri) VALUES (91, 92, '统计甲', 34, 5, 9, 1)
GO
INSERT INTO YX_Product (YX_ID, YX_UserID, YX_ProductName, YX_Class, YX_XSNum, YX_ViewNum, YX_Veri) VALUES (92, 92, '统计乙', 0, 8, 2, 1)
GO
INSERT INTO YX_OrderForm (YX_ID, YX_ProID, YX_ProName, YX_UserID, YX_ReUserID, YX_SumCount) VALUES (91, 91, '统计甲', 91, 92, 3)
GO
INSERT INTO YX_OrderForm (YX_ID, YX_ProID, YX_ProName, YX_UserID, YX_ReUserID, YX_SumCount) VALUES (92, 92, '统计乙', 91, 92, 5)
GO
INSERT INTO YX_TS (yx_id, yx_userid, yx_proid, yx_tscontent) VALUES (91, 91, 91, '商品与描述不符')
GO
INSERT INTO YX_TS (yx_id, yx_userid, yx_proid, yx_tsuserid, yx_tscontent) VALUES (92, 91, 0, 92, '卖家不发货')
GO
INSERT INTO Yx_PingLun (YX_ID, Yx_UserName, Yx_Content, YX_MID, Yx_ProName) VALUES (91, 'tsbuyer', '质量不错', '91', '统计甲')
GO
-- seed: forum (its one statistics row, counted by registration)
INSERT INTO dnt_statistics (totalusers) VALUES (0)
GO
-- TEMPLATES BELOW (seed page templates are appended after this line)
-- Template set 1 (YX_Template row 1): fragments in YX_ModCms, named by their tag (1 and 2 are YX_WebInfo.YX_Top/YX_Foot),
-- page templates in YX_CMSModel, and the label catalogue (yx_labewrite/yx_labeviwe) of the tags the engine knows.
INSERT INTO YX_ModCms (yx_id, yx_modcmsname, yx_modcmscode, YX_TemplateType) VALUES (1, '{$Hope_Top$}', '<div class=top><b>{$Hope_Title$}</b> <a href={$Hope_SitUrl$}Default.aspx>首页</a> <a href={$Hope_SitUrl$}Productlist.aspx>商品</a> <a href={$Hope_SitUrl$}SearchKey.aspx>搜索</a> <a href={$Hope_SitUrl$}News.aspx>资讯</a> <a href={$Hope_SitUrl$}CartList.aspx>购物车</a> <a href={$Hope_SitUrl$}VipUser/Managevip_index.aspx>会员中心</a> <a href={$Hope_SitUrl$}Help.aspx>帮助</a><br><iframe src={$Hope_SitUrl$}Login_Stat.aspx width=600 height=40 frameborder=0></iframe></div>', 1)
GO
INSERT INTO YX_ModCms (yx_id, yx_modcmsname, yx_modcmscode, YX_TemplateType) VALUES (2, '{$Hope_Foot$}', '<div class=foot>{$Hope_Title$} <a href={$Hope_SitUrl$}Map.aspx>网站地图</a> <a href={$Hope_SitUrl$}OrderSearch.aspx>订单查询</a></div>', 1)
GO
INSERT INTO YX_ModCms (yx_id, yx_modcmsname, yx_modcmscode, YX_TemplateType) VALUES (3, '{$Hope_Head$}', '<!doctype html><meta charset=utf-8><link rel=stylesheet href={$Hope_SitUrl$}{$Hope_Skin$}style/main.css>', 1)
GO
INSERT INTO YX_ModCms (yx_id, yx_modcmsname, yx_modcmscode, YX_TemplateType) VALUES (4, '{$Hope_Login$}', '<form method=post action={$Hope_SitUrl$}login.aspx target=_top>会员<input name=Yx_vipName size=10> 密码<input type=password name=Yx_vipPassword size=10> <input type=submit value=登录> <a href={$Hope_SitUrl$}VipUser/VipReg.aspx target=_top>注册</a></form>', 1)
GO
INSERT INTO YX_ModCms (yx_id, yx_modcmsname, yx_modcmscode, YX_TemplateType) VALUES (5, '{$Hope_LoginOk$}', '{$Hope_SiteUser$} 您好 <a href={$Hope_SitUrl$}VipUser/Managevip_index.aspx target=_top>会员中心</a> <a href={$Hope_SitUrl$}Default.aspx?Flag=LoginOut target=_top>退出</a>', 1)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'default', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>商品分类</h3>
{#Hope_ClassList*50#}
<h3>最新商品</h3>
{#Hope_ProList*10,5,20,0#}
<h3>最近浏览</h3>
{#Hope_ShowPro*5,5,20#}
<h3>最新资讯</h3>
{#Hope_NewsList*10,30#}
<h3>投票</h3><form method=post action=Default.aspx>{$Hope_Inves$}<input type=submit value=投票> <a href=votes.aspx>查看结果</a></form><form action=Mailsubscribe.aspx>邮箱<input name=mai><input type=radio name=falg value=addmail checked>订阅<input type=radio name=falg value=delmail>退订<input type=submit value=确定></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Productlist_1', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
{#Hope_ClassList*50#}
<form method=post action=Product_comp.aspx>{#Hope_ProList*40,5,20,0,1#}<input type=submit value=对比></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'ProClass', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
{#Hope_ClassList*50#}
<form method=post action=Product_comp.aspx>{#Hope_ProList*40,5,20,0,1#}<input type=submit value=对比></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'ProClass2', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
{#Hope_ClassList*50#}
<form method=post action=Product_comp.aspx>{#Hope_ProList*40,5,20,0,1#}<input type=submit value=对比></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'ProClass_list', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
{#Hope_ClassList*50#}
<form method=post action=Product_comp.aspx>{#Hope_ProList*40,5,20,0,1#}<input type=submit value=对比></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Hotsell', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<h3>热卖商品</h3>{#Hope_ProList*40,5,20,1#}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'shopChildPage', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<h3>搜索结果</h3>{#Hope_ProList*40,5,20,0#}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'HSearchResult', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>搜索结果</h3>{#Hope_ProList*40,5,20,0#}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'SearchPage', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<form method=post action=Productlist.aspx>商品名称<input name=keyword><br><input type=submit value=搜索></form><a href=HighlevelSearch.aspx>高级搜索</a>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'HighlevelSearch', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<a id=search_pro href=HighlevelSearch.aspx>搜商品</a> <a id=search_shop href=HighlevelSearch.aspx?searchtype=1>搜店铺</a><div id=searchpro><form action=search_pros.aspx>关键字<input name=keyword> 分类号<input name=type size=4><input type=submit value=搜索></form></div><div id=searchshop><form action=shop_search.aspx><input type=hidden name=keywordtype value=1>店铺<input name=keyword> 地区<input name=address> 类型<input name=shoptype><input type=submit value=搜索></form></div>{$Hope_searchtype$}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'History_Pro', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>最近浏览</h3>
{#Hope_ShowPro*20,5,20#}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Product_Comp', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>商品对比</h3>{#Hope_Compare*0#}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'BuyProduct_Comp', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<h3>求购对比</h3>{#Hope_Compare*1#}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'News', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>资讯</h3>{#Hope_NewsList*30,40#}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Show_ModeNews', '1', '{$Hope_Head$}<title>{$News_UrlName$}{$Hope_Title$}</title>{$Hope_Top$}
<h3>{$News_UrlName$}</h3>{#Hope_NewsList*30,40#}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'HelpCenter', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>帮助中心</h3>{#Hope_NewsList*30,40#}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Map', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>网站地图</h3><a href=Default.aspx>首页</a> <a href=Productlist.aspx>商品列表</a> <a href=HotSell.aspx>热卖</a> <a href=_ProClass_list.aspx>官方集市</a> <a href=SearchKey.aspx>搜索</a> <a href=News.aspx>资讯</a> <a href=Help.aspx>帮助</a> <a href=LiPin.aspx>礼品</a> <a href=QueHuo.aspx>缺货登记</a> <a href=Messages.aspx>留言</a> <a href=OrderSearch.aspx>订单查询</a>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Messages', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>留言</h3><a href=VipUser/Yx_VipSend.aspx>给管理员留言</a> <a href=VipUser/Yx_Messages.aspx>我的留言</a>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'LiPin', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>礼品</h3><a href=VipUser/YX_VipJF.aspx>用积分兑换礼品</a>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Erro', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<p>操作错误，页面或店铺不存在。<a href=Default.aspx>返回首页</a>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'OrderSearch', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<form action=VipUser/Yx_OderSearch.aspx><input type=hidden name=type value=1>订单号<input name=id><br><input type=submit value=查询></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'VipLogin', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<form method=post action=login.aspx>会员名<input name=Yx_vipName><br>密码<input type=password name=Yx_vipPassword><br><input type=submit value=登录></form><a href=VipUser/VipReg.aspx>注册</a> <a href=VipUser/Yx_FindPass.aspx>找回密码</a>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'VipRegOk', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<p>{$Hope_SiteUser$}，注册成功！<a href=Yx_VipLogin.aspx>登录</a>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'QueHuo', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>缺货登记</h3><form method=post action=?Flag=Save>分类<input name=name1> 商品<input name=prodname1><br>分类<input name=name2> 商品<input name=prodname2><br>分类<input name=name3> 商品<input name=prodname3><br>分类<input name=name4> 商品<input name=prodname4><br>分类<input name=name5> 商品<input name=prodname5><br>姓名<input name=uid> 电话<input name=tel> 邮箱<input name=email><br><input type=submit value=登记></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'TuanGou', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>团购：{$Hope_ProName$}</h3><img src="{$Hope_ProSimg$}"> 编码{$Hope_ProBMa$} 价格{$Hope_ProPrice$}<div>{$Hope_ProContent$}</div><form method=post action=?Flag=Save&YX_MID={$Hope_ProID$}><input type=hidden name=ID value={$Hope_ProID$}>团购说明<input name=info><br>数量<input name=buy_num><br>期望价格<input name=holp_price><br>单位<input name=com_name><br>联系人<input name=lianxiren><br>邮箱<input name=mail><br>电话<input name=tel><br>邮编<input name=zip><br>地址<input name=address><br>备注<input name=beizhu><br><input type=submit value=提交></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Pinglun', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>评论：{$Hope_Show_ProName$}</h3>{$Hope_ProPingLun$}<form method=post action="Pinglun.aspx?flag=Add&YX_MID={$Hope_Show_ProID$}&YX_ProName={$Hope_Show_ProName$}">姓名<input name=pname><br>邮箱<input name=pemail><br>评分<input name=pnumber><br>内容<textarea name=pcontent></textarea><br><input type=submit value=发表></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'ShowProduct', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<link rel=stylesheet href={$Hope_proskin$}><script>function showBuyType(t,s){document.write(s>1?''暂不能购买'':t>2?''<a href=Basket_cj.aspx?YX_ID={$Pro_ID$}>出价</a>'':''<a href=Basket.aspx?YX_ID={$Pro_ID$}>立即购买</a> <a href=CartList.aspx?addItem={$Pro_ID$}>加入购物车</a> <a href=TanGou.aspx?YX_MID={$Pro_ID$}>团购</a>'')}function showBuyType2(){}</script>
<a href=Productlist.aspx?ClassID={$Hope_Show_ClassID$}>{$Hope_Show_ClassName$}</a> &gt; {$Hope_Show_ProName$} {$Hope_pals$}{$Hope_palname$} {$Hope_pal$}
<table><tr><td><img src="{$Hope_Show_ProSPic$}"></td><td><h2>{$Hope_Show_ProName$}</h2>价格：{$Hope_Show_ProPic$} 元 ({$YX_Progmfs$})<br>{$YX_xxqk$}{$YX_Proyfdyf$}编号：{$Hope_Show_ProID$} 编码：{$Hope_Show_ProBianMa$} 单位：{$Hope_Show_ProDw$} 重量：{$Hope_Show_ProWht$} 库存：{$Hope_Show_Prokc$} 浏览：{$YX_viewnum$}<br>新旧：{$YX_bx$} 所在地：{$YX_area$} {$strpinpai$}<ul>{$yx_strxx$}{$yx_strsx$}</ul>剩余时间：{$yx_sysj$} {$yx_tgsl$}<br>{$YX_strgmfspic$}{$Hope_gmf$} <a href="ShowProduct.aspx?YX_MID={$Pro_ID$}&Flag=1&Proname={$Hope_Show_ProName$}">收藏</a> <a href="Pinglun.aspx?YX_MID={$Pro_ID$}&YX_ProName={$Hope_Show_ProName$}">评论</a></td><td>{$YX_struserinfo$}<a href="{$Hope_ShopUser$}">进入店铺</a> <a href=creditrate.aspx?userid={$Hope_Voteid$}>信用</a></td></tr></table>{$Hope_yx_zffs$}
<h3>商品介绍</h3>{$Hope_Show_Procon$}{$Hope_Show_ProXXcon$}<h3>成交记录</h3>{$Hope_xxjls$}<h3>咨询</h3>{$Hope_Votes$}
<h3>同类商品</h3><iframe src=YX_labe.aspx?ClassID={$Hope_classid$} width=100% frameborder=0></iframe>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'show_buyproduct', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<link rel=stylesheet href={$Hope_proskin$}><a href=Productlist.aspx?ClassID={$Hope_Show_ClassID$}>{$Hope_Show_ClassName$}</a> &gt; {$Hope_Show_ProName$} {$Hope_pals$}{$Hope_palname$} {$Hope_pal$}
<table><tr><td><img src="{$Hope_Show_ProSPic$}"></td><td><h2>{$Hope_Show_ProName$}</h2>价格：{$Hope_Show_ProPic$} 元 数量：{$yx_num$} 浏览：{$YX_viewnum$}<br>编号：{$Hope_Show_ProID$} 分类号：{$Hope_classid$} 新旧：{$YX_bx$} 所在地：{$YX_area$} {$strpinpai$}<ul>{$yx_strxx$}{$yx_strsx$}</ul>剩余时间：{$yx_sysj$}<br><a href="showbuyproduct.aspx?YX_MID={$Hope_Show_ProID$}&Flag=1&Proname={$Hope_Show_ProName$}">收藏</a></td><td>{$YX_struserinfo$}求购者：{$Hope_ShopUser$} <a href=creditrate.aspx?userid={$Hope_Voteid$}>信用</a></td></tr></table>
<h3>求购说明</h3>{$Hope_Show_Procon$}<h3>留言</h3>{$Hope_LyContent$}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'showshop', '1', '{$Hope_Head$}<title>{$YX_ShopName$}-{$Hope_Title$}</title>{$Hope_Top$}
<div class="shop {$Hope_ShopCssDirName$}"><img src="{$Hope_ShopLogo$}"> <b>{$YX_ShopName$}</b> 店主：{$Hope_Tname$} {$Hope_ShopQQ$} {$Hope_Shopdj$} {$Hope_ShopGua$}<br><a id=Menu1 href=showShop.aspx?uin={$Hope_ShopUser$}>店铺首页</a> <a id=Menu2 href=showShop.aspx?uin={$Hope_ShopUser$}&order=1>全部商品</a> <a id=Menu3 href=showShop.aspx?uin={$Hope_ShopUser$}&tj=1>推荐商品</a> <a href="showShop.aspx?uin={$Hope_ShopUser$}&Action=CollOk&ShopId={$YX_Collection$}&Shopname={$YX_ShopName$}">收藏店铺</a> <a href=infouser.aspx?uin={$Hope_ShopUser$}>店主信息</a>{$Hope_ymclass$}
<p>店铺编号：{$Hope_ShopId$} 开店：{$Hope_ShopDate$} 地区：{$Hope_ShopArea$} 商品数：{$Hope_ShopProNum$}<br>{$Hope_Opinion$}<p>{$Hope_AD$}<h3>公告</h3>{$Hope_Notice$}
<h3>商品分类</h3>{$Hope_ShopProClass$}<h3>推荐商品</h3>{$Hope_ShopTj$}<h3>友情链接</h3>{$Hope_ShopLink$}<h3>留言</h3>{$Hope_ShopVoteContent$}{$Hope_ShopVote$}</div>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'infouser', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<div class="shop {$Hope_ShopCssDirName$}"><h3>{$YX_ShopName$}</h3><img src="{$Hope_userPhoto$}"> 店主：{$Hope_ShopUser$} ({$Hope_Tname$}) {$Hope_ShopQQ$}<br>地区：{$Hope_ShopArea$} 开店：{$Hope_ShopDate$} 登录次数：{$Hope_userLoginNum$} 最后登录：{$Hope_userLoginTime$} {$Hope_userLoginIP$}<br>{$Hope_Opinion$}<div>{$Hope_ShopContent$}</div><a href=showShop.aspx?uin={$Hope_ShopUser$}>进入店铺</a></div>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'YX_ProVotere', '1', '<!doctype html><meta charset=utf-8><title>回复咨询</title>{$Hope_SiteUser$}{$Hope_ShowWriteVote$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'YX_ShopVotere', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
{$Hope_SiteUser$}{$Hope_ShowWriteVote$}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Basket', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<h3>确认购买</h3><form method=post action=BasketNext.aspx><table>{$yx_basket_shdz$}</table>卖家：{$yx_basket_buy$} 商品：{$yx_basket_proname$} 单价：{$yx_basket_price$}<br>{$yx_basket_yhfs$}<br>数量<input name=dwNum value=1> {$yx_basket_gmxz$} 可购：{$yx_basket_gmcount$}<br>留言<input name=BuyerNoteInfo><br><input type=submit value=确认购买></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Basket_cj', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<h3>出价</h3><form method=post action=Basket_cjNext.aspx><input type=hidden name=yx_id value="{$yx_id$}"><table>{$yx_basket_shdz$}</table>卖家：{$yx_basket_buy$} 商品：{$yx_basket_proname$} 当前价：{$yx_basket_price$} 加价幅度：{$yx_basket_jjprice$}<br>出价：{$yx_basket_cjprice$}<br>{$yx_basket_yhfs$}<br><input type=checkbox name=dl value=1>代理出价，最高<input name=dwPrice><br><input type=submit value=出价></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'CartBasket', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<h3>确认订单</h3><form method=post action=CartBasket_Next.aspx><table>{$yx_basket_shdz$}</table><input type=hidden name=yx_yhdyf value=2><input type=radio name=yhfs value=1 checked>平邮<input type=radio name=yhfs value=2>快递<input type=radio name=yhfs value=3>EMS<br>留言<input name=BuyerNoteInfo><br><input type=submit value=提交订单></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Cartlist', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<h3>购物车</h3><div id=cart>{$CartList$}</div><script>function P(b){var x=new XMLHttpRequest();x.open(''POST'',''CartList.aspx'');x.setRequestHeader(''Content-Type'',''application/x-www-form-urlencoded'');x.onload=function(){document.getElementById(''cart'').innerHTML=x.responseText};x.send(b)}function UpdataShoppCart(c,i){P(''Option=Edits&count=''+c+''&proID=''+i)}function AbuthDle(){var c=document.getElementsByName(''ShoppCartID'');for(var i=0;i<c.length;i++)if(c[i].checked)P(''Option=del&PI=''+c[i].value)}</script>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'OrderOk', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>确认订单</h3>收货人：{$Hope_Pro_Shr$} 邮编：{$Hope_Pro_Post$} 邮箱：{$Hope_Pro_Email$} 电话：{$Hope_Pro_Tel$}<br>地址：{$Hope_Pro_Addr$} 备注：{$Hope_Pro_BZ$}<br><table>{$Hope_ShopeCart$}</table>商品金额：{$Hope_ProSumPrice$} 支付方式：{$Hope_ProFKFS$} 配送：{$Hope_ProPSFS$} 重量：{$Hope_ProWeight$} 合计：{$Hope_ProSumMonye$}<br><a href=OrderOk.aspx?flag=SaveOrder>提交订单</a>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'OkOrderSave', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>订单已提交</h3>订单号：{$Hope_OrderID$} 金额：{$Hope_SumPrice$}<br>{$Hope_Alipay$}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Managevip_index', '1', '{$Hope_Head$}<title>会员中心-{$Hope_Title$}</title>
<h3>会员中心</h3><a href=Yx_VipInfo.aspx>个人资料</a> <a href=Yx_ModiPass.aspx>修改密码</a> <a href=Yx_ProVipInfo.aspx>收货信息</a> <a href=Yx_VipOder.aspx>我的订单</a> <a href=Yx_VipCollection.aspx>我的收藏</a> <a href=my_collect_list.aspx>收藏管理</a> <a href=Yx_Messages.aspx>我的留言</a> <a href=Yx_VipSend.aspx>联系管理员</a> <a href=YX_VipJF.aspx>积分兑换</a> <a href=yx_buyer.aspx>求购管理</a> <a href=buyover_commodity.aspx>拍卖记录</a> <a href=yx_cerdpj.aspx>信用评价</a>', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'VipReg', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<h3>会员注册</h3><form method=post action=VipReg.aspx?Action=Add>会员名<input name=vipname required><br>密码<input type=password name=vippassword><br>昵称<input name=nickname><br>邮箱<input name=vipemail><br>密码提示问题<input name=vippwdquestion><br>答案<input name=vippwdanswer><br>QQ<input name=vipqq><br>省<input name=prov value="0"><br>市<input name=city value="0"><br><input type=submit value=注册></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Yx_FindPass', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>找回密码</h3><form method=post action=Yx_FindPass.aspx?Action=Submit>会员名<input name=vipuser><br>密码提示问题<input name=question><br>答案<input name=Daan><br><input type=submit value=下一步></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Yx_FindPass2', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>设置新密码</h3><form method=post action=FindPass2.aspx?Action=Ok>新密码<input type=password name=pass1><br><input type=submit value=确定></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Yx_ModiPass', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>修改密码</h3><form method=post action=Yx_ModiPass.aspx?Action=Save>原密码<input type=password name=oldpassword><br>新密码<input type=password name=newpassword><br><input type=submit value=修改></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Yx_VipInfo', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>个人资料</h3><form method=post action=Yx_VipInfo.aspx?Action=Save>{$Hope_UserSex$}真实姓名<input name=viprealname value="{$Hope_UserTName$}"><br>生日<input name=vipborn value="{$Hope_UserBirthday$}"><br>邮箱<input name=vipemail value="{$Hope_UserEmail$}"><br>主页<input name=viphome value="{$Hope_UserWebSit$}"><br>手机<input name=vipmobile value="{$Hope_UserMovePhoto$}"><br>QQ<input name=vipqq value="{$Hope_UserQQ$}"><br>MSN<input name=vipmsn value="{$Hope_UserMSN$}"><br>区号<input name=dq value="{$Hope_Userdq$}"><br>电话<input name=viptel value="{$Hope_UserTel$}"><br>邮编<input name=vippost value="{$Hope_UserPost$}"><br>密码提示问题<input name=vipquestion value="{$Hope_UserQuestion$}"><br>答案<input name=vipanswer value="{$Hope_UserAnswer$}"><br>省<input name=prov value="{$prov$}"><br>市<input name=city value="{$city$}"><br>地址：{$Hope_UserAddr$}<br><input type=submit value=保存></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Yx_ProVipInfo', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>收货信息</h3><form method=post action=Yx_ProVipInfo.aspx?Action=Save>收货人<input name=vippname value="{$Hope_ProUserName$}"><br>地址<input name=vippaddr value="{$Hope_ProUserAddr$}"><br>邮箱<input name=vippemail value="{$Hope_ProUserEmail$}"><br>邮编<input name=vipppost value="{$Hope_ProUserPost$}"><br>电话<input name=vipptel value="{$Hope_ProUserTel$}"><br><input type=submit value=保存></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Yx_VipSend', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>联系管理员</h3><form method=post action=Yx_VipSend.aspx?Action=Send>标题<input name=Yx_MTitle><br>内容<textarea name=Yx_MContent></textarea><br><input type=submit value=发送></form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Yx_Messages', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>我的留言</h3>{$Hope_MessagesBind$}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Yx_VipNews', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>{$Hope_UserInfo_title$}</h3><div>{$Hope_UserInfo_Content$}</div><p>回复：{$Hope_UserHFContent$}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Yx_VipOder', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>我的订单</h3><table>{$Hope_UserOrder$}</table>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Yx_VipCollection', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>我的收藏</h3>{$Hope_UserVipCollection$}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Yx_OrderSearch', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>订单 {$Hope_SiteUserOrderID$}</h3>时间：{$Hope_SiteUserOrderIDTime$} 会员：{$Hope_SiteUser$}<br>收货人：{$Hope_SiteProSHR$} 邮箱：{$Hope_SiteProShrEmail$} 电话：{$Hope_SiteProShrTel$}<br>地址：{$Hope_SiteProAddr$} 邮编：{$Hope_SiteProCode$} {$Hope_SiteProVoit$} 金额：{$Hope_SiteProMany$}{$Hope_SiteOrderPro$}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Yx_VipJF', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>积分兑换</h3>我的积分：{$Hope_UserJF$}<h3>我兑换的礼品</h3>{$Hope_UserLP$}<h3>礼品</h3>{$Hope_Lp$}
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Worth', '1', '{$Hope_Head$}<title>{$Hope_Title$}</title>{$Hope_Top$}
<h3>充值</h3><form method=post action={$Hope_SitUrl$}payonline/chinabank/Send.aspx>订单号：{$Hope_Orderid$} 金额：{$Hope_Money$}<input type=hidden name=v_oid value="{$Hope_Orderid$}"><input type=hidden name=v_amount value="{$Hope_Money$}"> {$Hope_Brand$}</form>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'Pay_state_info', '1', '{$Hope_Head$}<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>{$Hope_Top$}
<h3>{$Hope_Jyzt$}</h3>{$YX_OrderInfo$}{$YX_czts$}<script>function setday(o){o.value=prompt(''yyyy-mm-dd'',o.value)||o.value}</script>
{$Hope_Foot$}', 0)
GO
INSERT INTO YX_CMSModel (YX_TemplateType, YX_CMSModelName, YX_CMSType, YX_CMSContent, ChannelID) VALUES (1, 'ArticleContent', '1', '{$Hope_Head$}<title>{$News_title$}-{$Hope_Title$}</title>{$Hope_Top$}
<h2>{$News_title$}</h2><p>{$News_newtitle$} {$News_Addtime$} 阅读<script src={$Hope_SitUrl$}shownewsviewnum.aspx?YX_ID={$News_ID$}></script><img src={$Hope_SitUrl$}UpdateViewNews.aspx?YX_ID={$News_ID$} width=0 height=0></p><div>{$News_Content$}</div><p>{$Show_PrvTitle$}<br>{$Show_NextTitle$}
{$Hope_Foot$}', 0)
GO
INSERT INTO yx_labewrite (yx_id, yx_name, yx_type, yx_value) VALUES (1, '商品列表', 1, 'Hope_ProList')
GO
INSERT INTO yx_labeviwe (yx_bigid, yx_paretid, yx_name, yx_value, yx_tpye) VALUES (1, 0, '数量', '', 0)
GO
INSERT INTO yx_labeviwe (yx_bigid, yx_paretid, yx_name, yx_value, yx_tpye) VALUES (1, 0, '列数', '', 0)
GO
INSERT INTO yx_labeviwe (yx_bigid, yx_paretid, yx_name, yx_value, yx_tpye) VALUES (1, 0, '名称字数', '', 0)
GO
INSERT INTO yx_labeviwe (yx_bigid, yx_paretid, yx_name, yx_value, yx_tpye) VALUES (1, 0, '排序(0新1热2看)', '', 0)
GO
INSERT INTO yx_labeviwe (yx_bigid, yx_paretid, yx_name, yx_value, yx_tpye) VALUES (1, 0, '对比框(1有)', '', 0)
GO
INSERT INTO yx_labewrite (yx_id, yx_name, yx_type, yx_value) VALUES (2, '资讯列表', 1, 'Hope_NewsList')
GO
INSERT INTO yx_labeviwe (yx_bigid, yx_paretid, yx_name, yx_value, yx_tpye) VALUES (2, 0, '数量', '', 0)
GO
INSERT INTO yx_labeviwe (yx_bigid, yx_paretid, yx_name, yx_value, yx_tpye) VALUES (2, 0, '标题字数', '', 0)
GO
INSERT INTO yx_labewrite (yx_id, yx_name, yx_type, yx_value) VALUES (3, '浏览记录', 1, 'Hope_ShowPro')
GO
INSERT INTO yx_labeviwe (yx_bigid, yx_paretid, yx_name, yx_value, yx_tpye) VALUES (3, 0, '数量', '', 0)
GO
INSERT INTO yx_labeviwe (yx_bigid, yx_paretid, yx_name, yx_value, yx_tpye) VALUES (3, 0, '列数', '', 0)
GO
INSERT INTO yx_labeviwe (yx_bigid, yx_paretid, yx_name, yx_value, yx_tpye) VALUES (3, 0, '名称字数', '', 0)
GO
INSERT INTO yx_labewrite (yx_id, yx_name, yx_type, yx_value) VALUES (4, '商品分类', 1, 'Hope_ClassList')
GO
INSERT INTO yx_labeviwe (yx_bigid, yx_paretid, yx_name, yx_value, yx_tpye) VALUES (4, 0, '数量', '', 0)
GO
INSERT INTO yx_labewrite (yx_id, yx_name, yx_type, yx_value) VALUES (5, '页头', 2, 'Hope_Top')
GO
INSERT INTO yx_labewrite (yx_id, yx_name, yx_type, yx_value) VALUES (6, '页脚', 2, 'Hope_Foot')
GO
