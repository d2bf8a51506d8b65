<%@ Page Language="C#" Inherits="time.track_portal.LogOut" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Logout</title></head>
<body>
    <script src="../Scripts/sweetalert2.all.min.js"></script>
    <form id="Form1" runat="server"></form>
</body>
</html>
