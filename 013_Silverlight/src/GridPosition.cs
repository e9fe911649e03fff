/*
 * Pairs a column and a row; the constructor takes the column as x and the row as y.
 */
using System.Windows.Controls;
using System.Windows;

internal struct GridPosition
{
	public int Column;
	public int Row;
	public GridPosition(int x, int y)
	{
		this.Column = x;
		this.Row = y;
	}
}
