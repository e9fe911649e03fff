/*
 * Holds an X and Y position and turns it into a text key in Describe for element types derived
 * from it.
 */
using System.Text;
using System.Globalization;

/// <summary>
/// Represents an element placed at an X and Y position.
/// </summary>
internal abstract class PositionedElement : ElementBase
{

	double m_x = 0;
	double m_y = 0;

	public double GetX()
	{
		PositionedElement bc=	this;
		
		return bc.m_x;	
	}

	public void SetX(double value)
	{
		m_x = value;
	}

	public double GetY()
	{
		PositionedElement bc=	this;
		
		return bc.m_y;	
	}

	public void SetY(double value)
	{
		m_y = value;
	}

	protected internal override string  Describe()
	{
		StringBuilder key=new StringBuilder();
	
		// The invariant culture keeps '.' as the decimal mark on any locale. X 1.5 and Y 2 give
		// "1.5 2" followed by a resource suffix.
		key.Append(this.m_x.ToString(CultureInfo.InvariantCulture));
		key.Append(' ');
		key.Append(this.m_y.ToString(CultureInfo.InvariantCulture));
		key.Append(EmbeddedResourceStrings.GetString(821047604));
		
		return key.ToString();
	}

}
