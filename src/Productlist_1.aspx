<%@ Page Language="C#" Inherits="DrabeTra.Hope_Page" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8">
<title>商品列表 - {$Hope_Title$}</title>
</head>
<body>
{$Hope_Top$}
<h3>商品列表</h3>
{#Hope_ClassSmall*#}
{#Hope_PagePro*4,3,20,0,ClassId#}
{$Hope_Bottom$}
</body>
</html>
