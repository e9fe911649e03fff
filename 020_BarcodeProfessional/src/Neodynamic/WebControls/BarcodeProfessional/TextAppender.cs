/*
 * Appends s from index i to its end and returns the same builder; i must be between 0 and
 * s.Length.
 */
using System.Text;

namespace Neodynamic.WebControls.BarcodeProfessional
{   
    internal static class TextAppender
    {
		static internal StringBuilder AppendSubstring(StringBuilder builder, string s, int i)
		{
			 return builder.Append(s, i, s.Length - i);
		}
	}
}
