<%@ Page Language="C#" %>
<script runat="server">
void Button1_Click(object sender, ImageClickEventArgs e) { Result.Text = "Clicked at " + e.X + "," + e.Y; }
</script>
<!DOCTYPE html>
<html>
<head><title>ImageDrawButton</title></head>
<body>
<form runat="server">
<%-- Job 3: a postback button whose face is a generated image. --%>
<id:ImageDrawButton ID="Button1" runat="server" RenderingMethod="PostRequest" OnClick="Button1_Click" Canvas-Width="120" Canvas-Height="40">
  <Elements>
    <id:RectangleShapeElement Width="120" Height="40" Roundness="10" Fill-BackgroundColor="SeaGreen" Text="Send" TextForeColor="White" />
  </Elements>
</id:ImageDrawButton>
<asp:Label ID="Result" runat="server" />
</form>
</body>
</html>
