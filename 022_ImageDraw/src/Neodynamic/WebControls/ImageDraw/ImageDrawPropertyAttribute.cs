using System;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Marks a property of an element, action or settings class as one of its ImageDraw settings.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	internal sealed class ImageDrawPropertyAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks a property that the design-time editors show.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	internal sealed class DesignerPropertyAttribute : Attribute
	{
	}
}
