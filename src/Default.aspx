<%@ Page Language="C#" Inherits="DrabeTra.Hope_Page" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8">
<title>{$Hope_Title$}</title>
<meta name="keywords" content="{$Hope_KeysWord$}">
<meta name="description" content="{$Hope_SiteExc}">
</head>
<body>
{$Hope_Top$}
<table width="100%"><tr>
<td valign="top" width="25%">
<h3>新闻分类</h3>
{#Hope_NewsClassList*1,3#}
<h3>商品分类</h3>
{#Hope_ProClassList*1,3#}
<h3>订单查询</h3>
{$Hope_OrderSearch$}
<h3>调查</h3>
{$Hope_Dc$}
<h3>客服</h3>
<table>{$Hope_QQ$}</table>
</td>
<td valign="top">
<h3>最新新闻</h3>
{#Hope_News*1,10,30,0,0,0#}
<h3>推荐商品</h3>
{#Hope_Pro*4,2,20,0,0#}
<h3>浏览过的商品</h3>
{#Hope_ShowPro*4,1,10#}
<h3>最新留言</h3>
{#Hope_VoteSome*1,5,20#}
<h3>帮助</h3>
{$Hope_Help$}
</td>
<td valign="top" width="22%">
<h3>热销商品</h3>
{$Hope_ProPH$}
</td>
</tr></table>
<h3>友情链接</h3>
{$Hope_Link$}
<p>网址：{$Hope_SitUrl$} 地址：{$Hope_Addr$} 邮编：{$Hope_Post$} 电话：{$Hope_Tel$} 传真：{$Hope_Code$} 手机：{$Hope_ModelTel} 邮箱：{$Hope_Email$}</p>
{$Hope_Bottom$}
</body>
</html>
