-- TaoBaoDB：网站数据库（SQL Server 2008）
-- 管理员账号 admin，密码 admin888（AdminPass 为 GlobalDB.tb.Get_MD5 的 32 位大写 MD5）
CREATE DATABASE [TaoBaoDB]
GO
USE [TaoBaoDB]
GO

-- 会员
CREATE TABLE [dbo].[xx_User] (
    [UserID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginID] nvarchar(50) NOT NULL,
    [UserPass] nvarchar(50) NOT NULL,
    [AnQuanPass] nvarchar(50) NOT NULL,
    [Money] decimal(18,2) NOT NULL,
    [FBD] decimal(18,2) NOT NULL,
    [JiFen] int NOT NULL,
    [Name] nvarchar(50) NOT NULL,
    [XinBie] nvarchar(10) NOT NULL,
    [QQ] nvarchar(50) NOT NULL,
    [Email] nvarchar(100) NOT NULL,
    [EmailCheck] int NOT NULL,
    [Mobile] nvarchar(50) NOT NULL,
    [LoginNum] int NOT NULL,
    [MyTouXian] nvarchar(20) NOT NULL,
    [City1Code] int NULL,
    [City2Code] int NULL,
    [City3Code] int NULL,
    [MyAddr] nvarchar(200) NULL,
    [WenTi] nvarchar(100) NULL,
    [DaAn] nvarchar(100) NULL,
    [InDate] datetime NOT NULL,
    [EditDate] datetime NOT NULL,
    [Demo] int NOT NULL
)
GO

-- VIP
CREATE TABLE [dbo].[xx_UserVIP] (
    [VIPID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginID] nvarchar(50) NOT NULL,
    [StateDate] datetime NOT NULL,
    [EndDate] datetime NOT NULL
)
GO

-- 资金流水
CREATE TABLE [dbo].[xx_Log] (
    [LogID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginID] nvarchar(50) NOT NULL,
    [RenWuCode] int NOT NULL,
    [LogKind] nvarchar(20) NOT NULL,
    [LogInfo] nvarchar(500) NOT NULL,
    [MoneyAdd] decimal(18,2) NOT NULL,
    [MoneyDel] decimal(18,2) NOT NULL,
    [FBDAdd] decimal(18,2) NOT NULL,
    [FBDDel] decimal(18,2) NOT NULL,
    [JiFenAdd] int NOT NULL,
    [JiFenDel] int NOT NULL,
    [InDate] datetime NOT NULL
)
GO

-- 绑定的掌柜名/买号
CREATE TABLE [dbo].[xx_UserBanDin] (
    [BanDinID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginID] nvarchar(50) NOT NULL,
    [Name] nvarchar(50) NOT NULL,
    [TaoORPai] nvarchar(10) NOT NULL,
    [BuyOrShop] nvarchar(10) NOT NULL,
    [InDate] datetime NOT NULL
)
GO

-- 黑名单
CREATE TABLE [dbo].[xx_UserBlack] (
    [BlackID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginID] nvarchar(50) NOT NULL,
    [BlackLoginID] nvarchar(50) NOT NULL,
    [JieRenWu] int NOT NULL,
    [YuanYin] nvarchar(500) NOT NULL,
    [InDate] datetime NOT NULL
)
GO

-- 提现申请
CREATE TABLE [dbo].[xx_UserTiXian] (
    [TiXianID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TiXianCode] int NOT NULL,
    [LoginID] nvarchar(50) NOT NULL,
    [TiXianKind] nvarchar(20) NOT NULL,
    [TiXianZanHao] nvarchar(100) NOT NULL,
    [TiXianZanHaoName] nvarchar(50) NOT NULL,
    [TiXianMoney] decimal(18,2) NOT NULL,
    [BankName] nvarchar(50) NOT NULL,
    [TiXianState] int NOT NULL,
    [InDate] datetime NOT NULL,
    [AdminTiXianMoney] decimal(18,2) NULL,
    [AdminTiXianInfo] nvarchar(500) NULL,
    [AdminDate] datetime NULL
)
GO

-- 帮助分类
CREATE TABLE [dbo].[xx_HelpKind] (
    [KindID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [KindName] nvarchar(50) NOT NULL,
    [OrderBy] int NOT NULL,
    [EditDate] datetime NOT NULL
)
GO

-- 帮助信息
CREATE TABLE [dbo].[xx_HelpInfo] (
    [HelpID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Title] nvarchar(200) NOT NULL,
    [HelpKindID] int NOT NULL,
    [Detail] ntext NOT NULL,
    [Up] int NOT NULL,
    [Img] int NOT NULL,
    [New] int NOT NULL,
    [Hot] int NOT NULL,
    [Hits] int NOT NULL,
    [InDate] datetime NOT NULL,
    [EditDate] datetime NOT NULL
)
GO

-- 任务（代码只用到主键）
CREATE TABLE [dbo].[xx_RenWu] (
    [RenWuID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
)
GO

-- 充值申请
CREATE TABLE [dbo].[xx_UserChong] (
    [ChongID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ChongCode] int NOT NULL,
    [LoginID] nvarchar(50) NOT NULL,
    [ChongKind] nvarchar(20) NOT NULL,
    [FlowingWater] nvarchar(100) NOT NULL,
    [InDate] datetime NOT NULL,
    [ChongState] int NOT NULL,
    [AddMoney] decimal(18,2) NULL,
    [AdminInfo] nvarchar(500) NULL,
    [AdminDate] datetime NULL
)
GO

-- 邮箱验证码
CREATE TABLE [dbo].[xx_UserMailCheck] (
    [MailCheckID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginID] nvarchar(50) NOT NULL,
    [MailCheckCode] nvarchar(100) NOT NULL
)
GO

-- 管理员
CREATE TABLE [dbo].[xx_Admin] (
    [AdminID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AdminName] nvarchar(50) NOT NULL,
    [AdminPass] nvarchar(50) NOT NULL,
    [InDate] datetime NOT NULL,
    [EditDate] datetime NOT NULL
)
GO

-- 任务列表：RenWuState 0发布 1接手 2已拍下付款 3已发货 4已收货好评 5完结；Visible 0为已取消
CREATE TABLE [dbo].[xx_RenWuList] (
    [ListID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [RenWuCode] int NOT NULL,
    [RenWuType] nvarchar(20) NOT NULL,
    [LoginID] nvarchar(50) NOT NULL,
    [JieLoginID] nvarchar(50) NULL,
    [Money] decimal(18,2) NOT NULL,
    [FBD] decimal(18,2) NOT NULL,
    [ModifyMoneyCheck] int NULL,
    [RenWu1Url] nvarchar(500) NULL,
    [RenWu2Url] nvarchar(500) NULL,
    [RenWu3Url] nvarchar(500) NULL,
    [RenWu4Url] nvarchar(500) NULL,
    [RenWu5Url] nvarchar(500) NULL,
    [SearchKind] nvarchar(50) NULL,
    [SearchKey] nvarchar(100) NULL,
    [SearchTiShi] nvarchar(500) NULL,
    [SearchImg1] nvarchar(100) NULL,
    [SearchImg2] nvarchar(100) NULL,
    [SearchImg3] nvarchar(100) NULL,
    [SearchImg4] nvarchar(100) NULL,
    [SearchImg5] nvarchar(100) NULL,
    [AddTiXinCheck] int NULL,
    [TiXinBuyNum] int NULL,
    [TiXinNiMinCheck] int NULL,
    [TiXinShouHuoCheck] int NULL,
    [TiXinQuFu] nvarchar(100) NULL,
    [TiXinZhanHao] nvarchar(100) NULL,
    [TiXinShouJi] nvarchar(100) NULL,
    [TiXinGuiGe] nvarchar(100) NULL,
    [TiXinPinFen] nvarchar(100) NULL,
    [TiXinWuLiu] nvarchar(100) NULL,
    [PinLunCheck] int NULL,
    [PinLunInfo] nvarchar(500) NULL,
    [TaoJinBiCheck] int NULL,
    [TaoJinBiNum] int NULL,
    [ShouHuoAddrCheck] int NULL,
    [ShouHuoAddrInfo] nvarchar(200) NULL,
    [ShouHuoZip] nvarchar(20) NULL,
    [ShouHuoName] nvarchar(50) NULL,
    [ShouHuoTel] nvarchar(50) NULL,
    [FenXian] nvarchar(20) NULL,
    [PinFen] nvarchar(50) NULL,
    [RenWuBz1] nvarchar(10) NULL,
    [RenWuBz2] nvarchar(500) NULL,
    [RenWuBz3] nvarchar(500) NULL,
    [ShopID] nvarchar(50) NULL,
    [ShopInfo] nvarchar(500) NULL,
    [JieBuyID] nvarchar(50) NULL,
    [JieBuyInfo] nvarchar(500) NULL,
    [Visible] int NOT NULL,
    [RenWuState] int NOT NULL,
    [FaBuDate] datetime NULL,
    [JieDate] datetime NULL,
    [BuyDate] datetime NULL,
    [FaHuoDate] datetime NULL,
    [ShouHuoDate] datetime NULL,
    [EndDate] datetime NULL
)
GO

-- 站内短信
CREATE TABLE [dbo].[xx_SmsInfo] (
    [SmsID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SmsType] nvarchar(20) NOT NULL,
    [LoginID] nvarchar(50) NOT NULL,
    [ToLoginID] nvarchar(50) NOT NULL,
    [SmsInfo] nvarchar(2000) NOT NULL,
    [InDate] datetime NOT NULL,
    [Look] int NOT NULL
)
GO

-- 重置安全码验证
CREATE TABLE [dbo].[xx_UserAnQuanMaCheck] (
    [CheckID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginID] nvarchar(50) NOT NULL,
    [AnQuanMaCheck] nvarchar(100) NOT NULL
)
GO

-- 机器人临时数据（代码只用到主键）
CREATE TABLE [dbo].[xx_JiQiTempData] (
    [JiQiID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
)
GO

-- 登录记录
CREATE TABLE [dbo].[xx_UserLoginInfo] (
    [LoginInfoID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginID] nvarchar(50) NOT NULL,
    [LastLoginDateTime] datetime NOT NULL,
    [LastLoginIP] nvarchar(50) NOT NULL,
    [LastLoginCity] nvarchar(100) NOT NULL
)
GO

-- 推荐人
CREATE TABLE [dbo].[xx_UserTuiJian] (
    [TuiJianID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginID] nvarchar(50) NOT NULL,
    [TuiJianLoginID] nvarchar(50) NOT NULL,
    [InDate] datetime NOT NULL
)
GO

-- 省市区：step 1省 2市 3区县，pcode 为上级 code
CREATE TABLE [dbo].[xx_city] (
    [CityID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [code] int NOT NULL,
    [name] nvarchar(50) NOT NULL,
    [step] int NOT NULL,
    [pcode] int NOT NULL
)
GO

-- 帮助信息及其分类名
CREATE VIEW [dbo].[HelpInfo]
AS
SELECT i.[HelpID], i.[Title], i.[HelpKindID], i.[Detail], i.[Up], i.[Img], i.[New], i.[Hot], i.[Hits],
       i.[InDate], i.[EditDate], k.[KindName]
FROM [dbo].[xx_HelpInfo] i LEFT JOIN [dbo].[xx_HelpKind] k ON i.[HelpKindID] = k.[KindID]
GO

INSERT INTO [dbo].[xx_Admin] ([AdminName], [AdminPass], [InDate], [EditDate])
VALUES (N'admin', N'7FEF6171469E80D32C0559F88B377245', '2010-01-01 00:00:00', '2010-01-01 00:00:00')
GO

INSERT INTO [dbo].[xx_HelpKind] ([KindName], [OrderBy], [EditDate])
VALUES (N'网站公告', 1, '2010-01-01 00:00:00'),
(N'新手帮助', 2, '2010-01-01 00:00:00'),
(N'常见问题', 3, '2010-01-01 00:00:00')
GO

INSERT INTO [dbo].[xx_city] ([code], [name], [step], [pcode]) VALUES
(110000, N'北京市', 1, 0),
(110100, N'市辖区', 2, 110000),
(110101, N'东城区', 3, 110100),
(110102, N'西城区', 3, 110100),
(110105, N'朝阳区', 3, 110100),
(310000, N'上海市', 1, 0),
(310100, N'市辖区', 2, 310000),
(310101, N'黄浦区', 3, 310100),
(310104, N'徐汇区', 3, 310100),
(330000, N'浙江省', 1, 0),
(330100, N'杭州市', 2, 330000),
(330102, N'上城区', 3, 330100),
(330106, N'西湖区', 3, 330100),
(330200, N'宁波市', 2, 330000),
(330203, N'海曙区', 3, 330200),
(440000, N'广东省', 1, 0),
(440100, N'广州市', 2, 440000),
(440103, N'荔湾区', 3, 440100),
(440104, N'越秀区', 3, 440100),
(440300, N'深圳市', 2, 440000),
(440303, N'罗湖区', 3, 440300),
(440304, N'福田区', 3, 440300)
GO
