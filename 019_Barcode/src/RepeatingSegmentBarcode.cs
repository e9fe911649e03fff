/*
 * Draws a set number of equal bars, one module apart, with no data input. The count defaults to 10
 * and must be positive.
 */
using System;

internal sealed  class RepeatingSegmentBarcode : BarcodeBase
{
	
	int m_barsQuantity = 10;

	public RepeatingSegmentBarcode(): base()
	{
	}

	public int GetRepeatCount()
	{
		RepeatingSegmentBarcode bc=	this;
		return bc.m_barsQuantity;

	}

	public void SetRepeatCount(int value)
	{
		if (value > 0)
			m_barsQuantity = value;
		else
			throw new ArgumentException(EmbeddedResourceStrings.GetString(821081145));
	}

	internal override void BuildGeometry()
	{	
		base.BuildGeometry();

		// Slots alternate bar and gap, starting with a bar. A count of 3 gives 5 slots, with bars
		// at 0, 2 and 4 modules.
		int qty= 2*GetRepeatCount()-1;
		bool tallBar=true;

		for (int i = 0; i < qty; i++) 
		{
			if (tallBar)
				GetGeometry().GetElements().Add(new BoundingBox(0, i * GetModuleWidth(), GetBarHeight(), GetModuleWidth()));

			tallBar=!tallBar;
		}
	}

}
