<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Barcode</title></head>
<body>
<form runat="server">
<%-- Renders an <img> whose URL is this page plus the settings; the control answers that request with the image. --%>
<neo:BarcodeProfessional ID="bc" runat="server" Symbology="Code128" Code="ABC123" ImageFormat="Png" />
</form>
</body>
</html>
