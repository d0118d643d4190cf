<%@ Page Language="C#" Inherits="DrabeTra.Hope_Page" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8">
<title>留言 - {$Hope_Title$}</title>
</head>
<body>
{$Hope_Top$}
<h3>留言</h3>
{#Hope_Vote*10,200#}
{$Hope_Bottom$}
</body>
</html>
