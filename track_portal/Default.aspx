<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>timetrack</title></head>
<body>
<%= MenuHtml %>
</body>
</html>
