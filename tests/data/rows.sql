-- The tests' own rows, added to a fresh database made from src/App_Data/YX_Data.sql.
INSERT INTO YX_NewsClass (YX_ID, YX_ClassName) VALUES (1, '公司新闻'), (2, '行业动态');
INSERT INTO YX_News (YX_ID, YX_NewsTitle, YX_Content, YX_NewsClass, YX_NewsSH, YX_Stat3, YX_Addtime) VALUES
 (1, '商城开业大吉', '商城今天开业，全场八五折', 1, 1, 0, '2026-12-01 09:00:00'),
 (2, '行业热点消息', '今年的行业很热闹', 2, 1, 1, '2026-12-02 09:00:00'),
 (3, '公司热点消息', '公司新开了门店', 1, 1, 1, '2026-12-03 09:00:00'),
 (4, '未审核的新闻', '还没有审核', 1, 0, 0, '2026-12-04 09:00:00');
INSERT INTO YX_ProductClass (YX_ID, YX_ClassName, YX_ParentID, YX_DePath) VALUES (1, '数码', 0, 1), (2, '手机', 1, 2), (3, '空的类别', 0, 1);
INSERT INTO YX_Product (YX_ID, YX_ProductName, YX_Class, YX_KeysWord, YX_ProCon, YX_ProXXCon, YX_Spic, YX_ProPrice, YX_ProDw, YX_ProDZ, YX_XSNum, YX_Veri) VALUES
 (1, '测试手机', 2, '通讯', '好用的手机', '这是一款续航持久的手机', 'images/x.gif', 100, '元', '8.5,', 9, 1),
 (2, '智能手表', 2, '穿戴', '好看的手表', '表盘清晰而且防水', 'images/x.gif', 200, '元', '9,', 5, 1),
 (3, '平板电脑', 1, '手持', '大屏平板', '大屏幕看电影很舒服', 'images/x.gif', 300, '台', '10,', 1, 1),
 (4, '下架商品', 1, '下架', '不卖了', '已经下架', 'images/x.gif', 50, '个', '10,', 0, 0);
INSERT INTO YX_LY (YX_LyUser, YX_LyTitle, YX_LyContent, YX_LyXS, YX_LyTime) VALUES
 ('李四', '发货很快', '上周买的手机已经收到，发货很快', 0, '2026-12-05 10:00:00'),
 ('王五', '隐藏的留言', '这条留言不显示', 1, '2026-12-06 10:00:00');
INSERT INTO YX_OrderForm (YX_OrderFormID, YX_OrderUser, YX_SumPrice, YX_OrderDate, YX_RGoodsUser) VALUES ('20261201001', 'zhangsan', 265, '2026-12-01 10:00:00', '张三');
INSERT INTO YX_Shoping (YX_OrderID, YX_ProBianMa, YX_ProName, YX_OrderProNum, YX_Price, YX_ShopPrice) VALUES
 ('20261201001', 'SJ001', '测试手机', 1, 100, 85), ('20261201001', 'SB002', '智能手表', 1, 200, 180);
INSERT INTO YX_WebHelp (YX_ID, YX_TitleHelp, YX_TitleContent) VALUES (1, '购物流程', '先选商品再下订单'), (2, '配送方式', '快递送货上门');
INSERT INTO YX_Link (YX_WebName, YX_Url, YX_Logo, YX_Ver) VALUES ('友好网站', 'http://friend.example/', 'images/friend.gif', 1), ('隐藏网站', 'http://hidden.example/', 'images/hidden.gif', 0);
INSERT INTO Yx_QQ (Yx_Qq, Yx_Title, Yx_Tel, Yx_Email) VALUES (123456, '客服小美', '010-11112222', 'kf@example.com');
INSERT INTO YX_Inves (YX_InvesName) VALUES ('价格'), ('质量');
INSERT INTO YX_UserInfo (YX_UserID, YX_LoginNum) VALUES (7, 1);
INSERT INTO YX_ModCms (YX_ModCMSName, YX_ModCMSCode) VALUES ('{$Hope_Login$}', '<a href="Login.aspx">请登录</a>'), ('{$Hope_LoginOk$}', '欢迎 {$Hope_SiteUser$} {$Hope_SiteCart$}');
CREATE TABLE YX_MobCms (YX_ID INTEGER PRIMARY KEY, YX_CMSContent TEXT);
INSERT INTO YX_MobCms (YX_ID, YX_CMSContent) VALUES (1, '手机版首页');
INSERT INTO YX_CMS (YX_CMS_Name, YX_CMS_Code) VALUES ('{$Hope_User_Notice$}', '<p class="notice">元旦全场包邮</p>');
