-- The site's database (SQLite): every table and column that the code reads or writes,
-- the site's settings (YX_WebInfo) and the page fragments (YX_ModCms).
-- The start makes App_Data/YX_Data.db from this script when that file is missing.
PRAGMA journal_mode=WAL;

CREATE TABLE YX_WebInfo (YX_ID INTEGER PRIMARY KEY, YX_WebName TEXT, YX_WebUrl TEXT, YX_Key TEXT, YX_Ex TEXT, YX_Post TEXT, YX_Tel TEXT, YX_Addr TEXT, YX_Email TEXT, YX_Fac TEXT, YX_Moble TEXT, YX_Copy TEXT);
CREATE TABLE YX_ModCms (YX_ID INTEGER PRIMARY KEY, YX_ModCMSName TEXT, YX_ModCMSCode TEXT);
CREATE TABLE YX_CMS (YX_ID INTEGER PRIMARY KEY, YX_CMS_Name TEXT, YX_CMS_Code TEXT);
CREATE TABLE YX_NewsClass (YX_ID INTEGER PRIMARY KEY, YX_ClassName TEXT, YX_ParentID INTEGER NOT NULL DEFAULT 0, YX_OrderID INTEGER NOT NULL DEFAULT 0);
CREATE TABLE YX_News (YX_ID INTEGER PRIMARY KEY, YX_NewsTitle TEXT, YX_Content TEXT, YX_NewsClass INTEGER NOT NULL DEFAULT 0, YX_NewsSH INTEGER NOT NULL DEFAULT 0, YX_Stat1 INTEGER NOT NULL DEFAULT 0, YX_Stat2 INTEGER NOT NULL DEFAULT 0, YX_Stat3 INTEGER NOT NULL DEFAULT 0, YX_ViewNum INTEGER NOT NULL DEFAULT 0, YX_Addtime TEXT DEFAULT (datetime('now', 'localtime')));
CREATE TABLE YX_ProductClass (YX_ID INTEGER PRIMARY KEY, YX_ClassName TEXT, YX_ParentID INTEGER NOT NULL DEFAULT 0, YX_OrderID INTEGER NOT NULL DEFAULT 0, YX_DePath INTEGER NOT NULL DEFAULT 1);
CREATE TABLE YX_Product (YX_ID INTEGER PRIMARY KEY, YX_ProductName TEXT, YX_Class INTEGER NOT NULL DEFAULT 0, YX_KeysWord TEXT, YX_ProCon TEXT, YX_ProXXCon TEXT, YX_Spic TEXT, YX_ProPrice REAL NOT NULL DEFAULT 0, YX_ProDw TEXT, YX_ProDZ TEXT NOT NULL DEFAULT '10,', YX_XSNum INTEGER NOT NULL DEFAULT 0, YX_Veri INTEGER NOT NULL DEFAULT 0, YX_Tj INTEGER NOT NULL DEFAULT 0, YX_TPrice INTEGER NOT NULL DEFAULT 0, YX_Sm INTEGER NOT NULL DEFAULT 0);
CREATE TABLE YX_Inves (YX_ID INTEGER PRIMARY KEY, YX_InvesName TEXT);
CREATE TABLE Yx_QQ (YX_ID INTEGER PRIMARY KEY, Yx_Qq INTEGER, Yx_Title TEXT, Yx_Tel TEXT, Yx_Email TEXT);
CREATE TABLE YX_LY (YX_ID INTEGER PRIMARY KEY, YX_LyUser TEXT, YX_LyTitle TEXT, YX_LyContent TEXT, YX_LyEmail TEXT, YX_LyQQ TEXT, YX_LyTel TEXT, YX_LyAddr TEXT, YX_LyXS INTEGER NOT NULL DEFAULT 0, YX_LyTime TEXT DEFAULT (datetime('now', 'localtime')), YX_HFTime TEXT, YX_HFContent TEXT);
CREATE TABLE YX_OrderForm (YX_ID INTEGER PRIMARY KEY, YX_OrderFormID TEXT, YX_OrderUser TEXT, YX_SumPrice REAL, YX_OrderDate TEXT, YX_RGoodsUser TEXT);
CREATE TABLE YX_Shoping (YX_ID INTEGER PRIMARY KEY, YX_OrderID TEXT, YX_ProBianMa TEXT, YX_ProName TEXT, YX_OrderProNum INTEGER, YX_Price REAL, YX_ShopPrice REAL);
CREATE TABLE YX_WebHelp (YX_ID INTEGER PRIMARY KEY, YX_TitleHelp TEXT, YX_TitleContent TEXT, YX_AddTime TEXT DEFAULT (datetime('now', 'localtime')));
CREATE TABLE YX_Link (YX_ID INTEGER PRIMARY KEY, YX_WebName TEXT, YX_Url TEXT, YX_Logo TEXT, YX_Ver INTEGER NOT NULL DEFAULT 0);
CREATE TABLE YX_UserInfo (YX_UserID INTEGER PRIMARY KEY, YX_LoginNum INTEGER NOT NULL DEFAULT 0, YX_LoginTime TEXT);

INSERT INTO YX_WebInfo (YX_WebName, YX_WebUrl, YX_Key, YX_Ex, YX_Post, YX_Tel, YX_Addr, YX_Email, YX_Fac, YX_Moble, YX_Copy)
VALUES ('易购商城', '/', '易购,商城,新闻', '网上购物与新闻', '100000', '010-12345678', '北京市', 'service@example.com', '010-12345679', '13800000000', '版权所有 易购商城');

INSERT INTO YX_ModCms (YX_ModCMSName, YX_ModCMSCode) VALUES ('{$Hope_Top$}', '<div class="top"><h1>{$Hope_Title$}</h1>
<a href="{$Hope_SitUrl$}Default.aspx">首页</a> | <a href="{$Hope_SitUrl$}Productlist_1.aspx">商品</a> | <a href="{$Hope_SitUrl$}Show_ModeNews.aspx">新闻</a> | <a href="{$Hope_SitUrl$}Messages.aspx">留言</a> | <a href="{$Hope_SitUrl$}Search.aspx">搜索</a> | <a href="{$Hope_SitUrl$}OrderSearch.aspx">订单查询</a> | <a href="{$Hope_SitUrl$}Help.aspx">帮助</a> | <a href="{$Hope_SitUrl$}ShowPro.aspx">浏览过的商品</a>
<form action="{$Hope_SitUrl$}Search.aspx" method="get"><input type="text" name="SearchText"> <select name="SearchKind"><option value="1">商品</option><option value="2">新闻</option></select> <input type="submit" name="btn" value="搜索"></form></div>');
INSERT INTO YX_ModCms (YX_ModCMSName, YX_ModCMSCode) VALUES ('{$Hope_Bottom$}', '<div class="bottom">{$Hope_Copyright$} 地址：{$Hope_Addr$} 电话：{$Hope_Tel$} 邮箱：{$Hope_Email$}</div>');
INSERT INTO YX_ModCms (YX_ModCMSName, YX_ModCMSCode) VALUES ('{$Hope_OrderSearch$}', '<form action="{$Hope_SitUrl$}OrderSearch.aspx" method="get">订单号：<input type="text" name="orderNo"> <input type="submit" value="查询"></form>');
