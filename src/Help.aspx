<%@ Page Language="C#" Inherits="DrabeTra.Hope_Page" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8">
<title>帮助 - {$Hope_Title$}</title>
</head>
<body>
{$Hope_Top$}
<h3>帮助</h3>
{$Hope_Help$}
{#Hope_HelpKind*4,20#}
{$Hope_Bottom$}
</body>
</html>
