<%@ Page Language="C#" Inherits="DrabeTra.Hope_Page" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8">
<title>搜索结果 - {$Hope_Title$}</title>
</head>
<body>
{$Hope_Top$}
<h3>搜索结果</h3>
{#Hope_ShowSearch*10,100#}
{$Hope_Bottom$}
</body>
</html>
