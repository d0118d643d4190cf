<%@ Page Language="C#" Inherits="DrabeTra.Hope_Page" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8">
<title>新闻 - {$Hope_Title$}</title>
</head>
<body>
{$Hope_Top$}
<h3>新闻</h3>
{#Hope_NewsClassList*1,3#}
<table width="100%">
{#Hope_PageNews*20,30,0,0,ClassId#}
</table>
{$Hope_Bottom$}
</body>
</html>
