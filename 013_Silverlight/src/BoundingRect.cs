/*
 * Stores a rectangle as left, top, width and height plus an enabled flag, each reached through get
 * and set methods. It can also compute the smallest rectangle covering two others.
 */
using System;

internal struct BoundingRect
{
	public BoundingRect(double left, double top, double width, double height) : this(left, top, width, height, true)
	{
	}

	public BoundingRect(double left, double top, double width, double height, bool enabled)
	{
		this.left = left;
		this.top = top;
		this.width = width;
		this.height = height;
		this.enabled = enabled;
	}

	public double GetLeft()
	{
		return this.left;
	}

	public void SetLeft(double value)
	{
		this.left = value;
	}

	public double GetTop()
	{
		return this.top;
	}

	public void SetTop(double value)
	{
		this.top = value;
	}

	public double GetWidth()
	{
		return this.width;
	}

	public void SetWidth(double value)
	{
		this.width = value;
	}

	public double GetHeight()
	{
		return this.height;
	}

	public void SetHeight(double value)
	{
		this.height = value;
	}

	public bool GetEnabled()
	{
		return this.enabled;
	}

	public void SetEnabled(bool value)
	{
		this.enabled = value;
	}

	/// <summary>
	/// Takes the smaller left and top and the larger right and bottom edges, then turns the edges
	/// back into width and height. For example, (0,0,10,5) and (8,2,4,10) give (0,0,12,12). The
	/// result is always enabled, whatever either input's flag.
	/// </summary>
	public static BoundingRect Union(BoundingRect first, BoundingRect second)
	{
		double num = Math.Min(first.GetLeft(), second.GetLeft());
		// The right and bottom edges are compared as float values, so they pass through single
		// precision before the subtraction below.
		double val = Math.Max((float)(first.GetLeft() + first.GetWidth()), (float)(second.GetLeft() + second.GetWidth()));
		double num2 = Math.Min(first.GetTop(), second.GetTop());
		double val2 = Math.Max((float)(first.GetTop() + first.GetHeight()), (float)(second.GetTop() + second.GetHeight()));
		return new BoundingRect(num, num2, val - num, val2 - num2);
	}

	private double left;

	private double top;

	private double width;

	private double height;

	private bool enabled;
}
