/// <summary>
/// Mutable value pair of integer width and height, set together by the constructor.
/// </summary>
internal struct Size2 { public int Width; public int Height; public Size2(int width, int height) { Width = width; Height = height; } }
