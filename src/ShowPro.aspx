<%@ Page Language="C#" Inherits="DrabeTra.Hope_Page" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8">
<title>浏览过的商品 - {$Hope_Title$}</title>
</head>
<body>
{$Hope_Top$}
<h3>浏览过的商品</h3>
{#Hope_PageShowPro*4,3,20#}
{$Hope_Bottom$}
</body>
</html>
