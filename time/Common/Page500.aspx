<%@ Page Language="C#" Inherits="Page500" %>
<!DOCTYPE html>
<html>
<head runat="server"><title><%: ErrorTitle %></title></head>
<body>
    <form id="form1" runat="server">
        <h1><%: ErrorTitle %></h1>
        <p><%: ErrorMessage %></p>
        <a href="<%: ReturnUrl %>"><%: ButtonText %></a>
    </form>
</body>
</html>
