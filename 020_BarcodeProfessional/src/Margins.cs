/// <summary>
/// Margin values held as decimals for the web control, with conversions to and from the drawing
/// rectangle type.
/// </summary>
internal struct Margins {

  private decimal left;
  private decimal top;
  private decimal right;
  private decimal bottom;


  public Margins(decimal left, decimal top, decimal right, decimal bottom) {
    this.left = left;
    this.top = top;
    this.right = right;
    this.bottom = bottom;
  }


  public decimal GetLeft() {
    return left;
  }

  public void SetLeft(decimal value) {
    left = value;
  }


  public decimal GetTop() {
    return top;
  }

  public void SetTop(decimal value) {
    top = value;
  }


  public decimal GetRight() {
    return right;
  }

  public void SetRight(decimal value) {
    right = value;
  }


  public decimal GetBottom() {
    return bottom;
  }

  public void SetBottom(decimal value) {
    bottom = value;
  }


  /// <summary>
  /// Each side goes through a double-to-decimal cast, which throws OverflowException for values
  /// outside the decimal range or NaN.
  /// </summary>
  public static Margins FromDoubleRectangle(ModuleRectangle rectangle) {
    return new Margins((decimal)rectangle.GetLeft(), (decimal)rectangle.GetTop(), (decimal)rectangle.GetWidth(), (decimal)rectangle.GetHeight());
  }


  public static ModuleRectangle ToDoubleRectangle(Margins margins) {
    return new ModuleRectangle((double)margins.GetLeft(), (double)margins.GetTop(), (double)margins.GetRight(), (double)margins.GetBottom());
  }

}//Margins
