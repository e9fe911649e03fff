<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>ImageDraw</title></head>
<body>
<%-- Job 1: the page serves its own image (PostRequest), a shape with a drop shadow and a text. --%>
<id:ImageDraw ID="Draw1" runat="server" RenderingMethod="PostRequest" Canvas-Width="300" Canvas-Height="150">
  <Elements>
    <id:RectangleShapeElement X="20" Y="40" Width="120" Height="80" Fill-BackgroundColor="SteelBlue">
      <Actions>
        <id:DropShadow />
      </Actions>
    </id:RectangleShapeElement>
    <id:TextElement Text="Hello ImageDraw" X="150" Y="60" ForeColor="DarkRed" />
  </Elements>
</id:ImageDraw>
</body>
</html>
