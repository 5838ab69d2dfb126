<%@ Page Language="C#" AutoEventWireup="true" Inherits="LoginPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Sign in</title></head>
<body>
<form id="form1" runat="server" defaultbutton="ButtonSignIn">
    <p>User: <asp:TextBox ID="TextBoxUser" runat="server" /></p>
    <p>Password: <asp:TextBox ID="TextBoxPassword" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="ButtonSignIn" runat="server" Text="Sign in" OnClick="ButtonSignIn_Click" /></p>
    <p><asp:Label ID="LabelError" runat="server" /></p>
</form>
</body>
</html>
