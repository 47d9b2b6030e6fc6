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
CREATE TABLE [yx_worth] (yx_id int IDENTITY(1,1) PRIMARY KEY, yx_orderid varchar(50), yx_start int DEFAULT (0), yx_orderidstart int DEFAULT (0))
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
CREATE TABLE [YX_CmsArticle] (YX_ID int IDENTITY(1,1) PRIMARY KEY, YX_ChannelID int DEFAULT (0), YX_NewsClass int DEFAULT (0), YX_NewsTitle varchar(200), YX_Content text, yx_zuoze varchar(50), YX_PicUrl varchar(200), YX_ShowPic int DEFAULT (0), YX_Addtime datetime DEFAULT (getdate()), YX_ViewNum int DEFAULT (0), YX_NewsSH int DEFAULT (0), YX_SH int DEFAULT (0), YX_Stat1 int DEFAULT (0), YX_Stat2 int DEFAULT (0), YX_Stat3 int DEFAULT (0), default_html int DEFAULT (0))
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
-- TEMPLATES BELOW (seed page templates are appended after this line)
