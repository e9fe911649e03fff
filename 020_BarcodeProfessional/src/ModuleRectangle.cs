/*
 * Mutable value type holding a module's position and size as doubles, plus the flags IsRect and
 * IsCircle and an int circleSide. Getters and setters expose every field. Union returns the
 * bounding box of two rectangles.
 */
using System;

internal struct ModuleRectangle
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double xCoor;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double yCoor;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double width;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double height;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool IsRect;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool IsCircle;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int circleSide;
			
	/// <summary>
	/// A plain module or bar: drawn dark, neither marked rectangle nor circle by the caller.
	/// </summary>
	public ModuleRectangle(double x, double y, double width, double height) : this(x, y, width, height, true)
	{
	}

	/// <summary>
	/// Clears IsCircle and circleSide, so this constructor always yields a non-circle module.
	/// </summary>
	public ModuleRectangle(double x, double y, double width, double height, bool IsRect)
	{
		xCoor = x;
		yCoor = y;
		this.width = width;
		this.height = height;
		this.IsRect = IsRect;
		IsCircle = false;
		this.circleSide = 0;
	}

	/// <summary>
	/// Circle form: IsRect is forced false and IsCircle true, so the two flags never both hold
	/// after construction. The setters can change either one later.
	/// </summary>
	public ModuleRectangle(double x, double y, double width, double height, int circleSide)
	{
		xCoor = x;
		yCoor = y;
		this.width = width;
		this.height = height;
		this.IsRect = false;
		this.IsCircle = true;
		this.circleSide = circleSide;
	}

	public double GetLeft()
	{
		return xCoor;
	}

	public void SetLeft(double value)
	{
		xCoor = value;
	}

	public double GetTop()
	{
		return yCoor;
	}

	public void SetTop(double value)
	{
		yCoor = value;
	}

	public double GetWidth()
	{
		return width;
	}

	public void SetWidth(double value)
	{
		width = value;
	}

	public double GetHeight()
	{
		return height;
	}

	public void SetHeight(double value)
	{
		height = value;
	}

	/// <summary>
	/// Reads IsRect. GetIsIntValue and GetIntValue below read IsCircle and circleSide.
	/// </summary>
	public bool GetBoolValue()
	{
		return IsRect;
	}

	public void SetBoolValue(bool value)
	{
		IsRect = value;
	}

	public bool GetIsIntValue()
	{
		return IsCircle;
	}

	public void SetIsIntValue(bool value)
	{
		IsCircle = value;
	}

	public int GetIntValue()
	{
		return circleSide;
	}

	public void SetIntValue(int value)
	{
		circleSide = value;
	}

	public static ModuleRectangle Union(ModuleRectangle p1, ModuleRectangle p2)
	{
		double x1 = Math.Min(p1.GetLeft(), p2.GetLeft());
		// The right and bottom edges are rounded to float before comparing, so the resulting width
		// and height carry float precision.
		double x2 = Math.Max((float)(p1.GetLeft() + p1.GetWidth()), (float)(p2.GetLeft() + p2.GetWidth()));
		double y1 = Math.Min(p1.GetTop(), p2.GetTop());
		double y2 = Math.Max((float)(p1.GetTop() + p1.GetHeight()), (float)(p2.GetTop() + p2.GetHeight()));

		// The result has IsRect false and no circle data, so the shape flags of p1 and p2 are
		// dropped. Example: (0,0,2,1) and (1,3,2,2) give (0,0,3,5).
		return new ModuleRectangle(x1, y1, (x2-x1), (y2-y1), false);
	}
	      
}
