/*
 * Holds two doubles, stored as start and length but exposed as X and Y. Because it is a struct,
 * each copy is separate, and SetX or SetY changes only the copy it is called on.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Xml.Schema;
using System.Reflection.Emit;
using System.Xml.Serialization;
using System.Web.UI;


internal struct Point2D
{        
    private double m_start;
    private double m_length;
    

    public Point2D(double s, double l)
    {
        m_start = s;
        m_length = l;
    }

    public double GetX()
    {
        return m_start;
    }

    public void SetX(double value)
    {
        m_start = value;
    }

    public double GetY()
    {
        return m_length;
    }

    public void SetY(double value)
    {
        m_length = value;
    }
}
