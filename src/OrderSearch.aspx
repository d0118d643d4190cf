<%@ Page Language="C#" Inherits="DrabeTra.Hope_Page" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8">
<title>订单查询 - {$Hope_Title$}</title>
</head>
<body>
{$Hope_Top$}
<h3>订单查询</h3>
{#Hope_OrderSearch*#}
{$Hope_Bottom$}
</body>
</html>
