<%@ Page Language="C#" %>
<script runat="server">
void Map1_Click(object sender, ImageMapEventArgs e) { Result.Text = "Clicked: " + e.PostBackValue; }
</script>
<!DOCTYPE html>
<html>
<head><title>ImageDrawMap</title></head>
<body>
<form runat="server">
<%-- Job 2: a generated image with hot spots; a click posts back the hot spot's value. --%>
<id:ImageDrawMap ID="Map1" runat="server" RenderingMethod="PostRequest" HotSpotMode="PostBack" OnClick="Map1_Click" Canvas-Width="200" Canvas-Height="100">
  <Elements>
    <id:OvalShapeElement X="10" Y="10" Width="80" Height="80" Fill-BackgroundColor="Gold" />
    <id:StarShapeElement X="110" Y="10" Width="80" Height="80" Fill-BackgroundColor="Orange" />
  </Elements>
  <MapHotSpots>
    <id:CircleHotSpot X="50" Y="50" Radius="40" PostBackValue="oval" />
    <id:RectangleHotSpot Left="110" Top="10" Right="190" Bottom="90" PostBackValue="star" />
  </MapHotSpots>
</id:ImageDrawMap>
<asp:Label ID="Result" runat="server" />
</form>
</body>
</html>
