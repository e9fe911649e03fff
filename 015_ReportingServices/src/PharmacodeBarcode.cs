/*
 * Checks a number and draws it as a pharmacode: a single row of narrow and wide bars separated by
 * spaces. Initialize rejects empty text and any value IsValidValue refuses, runs the base
 * initializer and then RenderBars. RenderBars has BuildBarPattern turn the number into a string of
 * '1', '2' and '0' characters, then adds one module per character in reverse order.
 */
using Neodynamic.ReportingServices;

internal sealed class PharmacodeBarcode:BarcodeEncoder
{
	#region Declarations

	/// <summary>
	/// IsValidValue refuses any text found in this list, even when it lies within the 3 to 131070
	/// range.
	/// </summary>
	internal static string [] PharmacodeLimits={"3", "6", "7","14", "15", "30", "31", "62", "63", "126", "127", "254", "255", "510", "511", "1022", "1023", "2046", "2047", "4094", "4095", "8190", "8191", "16382", "16383", "32766", "32767", "65534", "65535", "131070"};
	

	private double narrowBarWidth;
	private double wideBarWidth;
	private double spaceWidth;
	private string barPattern = string.Empty;
	#endregion

	public PharmacodeBarcode()
	{
		// These are the default widths RenderBars uses for narrow bars, wide bars and every space;
		// the setters can change them before rendering.
		narrowBarWidth = 0.02f;
		wideBarWidth = 0.06f;
		spaceWidth = 0.04f;
	}


	#region Properties


	public double GetNarrowBarWidth()
	{
		return this.narrowBarWidth;
	}
	public void SetNarrowBarWidth(double value)
	{
		this.narrowBarWidth = value;
	}
	public double GetWideBarWidth()
	{
		return this.wideBarWidth;
	}
	public void SetWideBarWidth(double value)
	{
		this.wideBarWidth = value;
	}
	public double GetSpaceWidth()
	{
		return this.spaceWidth;
	}
	public void SetSpaceWidth(double value)
	{
		this.spaceWidth = value;
	}

	#endregion

	#region Methods

	internal override void Initialize()
	{
		if (this.GetText() == null || this.GetText().Length == 0)
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		
		if (!IsValidValue(this.GetText()))
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			
		base.Initialize();

		RenderBars();	//generate barcode data
	}

	public bool IsValidValue(string value)
	{
		try
		{
			// Any parse failure, including non-digit text or overflow, lands in the catch and
			// returns false.
			int data = int.Parse(value);
			
			if (data < 3 || data > 131070)
				return false;
			else
				return (BarcodeEncoder.IndexOf3(PharmacodeBarcode.PharmacodeLimits, value) < 0);
		}
		catch
		{
			return false;
		}
	}

	protected void RenderBars()
	{
		BuildBarPattern(this.GetText());

		// BuildBarPattern produces the pattern step by step from the smallest part of the number,
		// so walking it backwards reverses that order. Any character other than '1' or '2' becomes
		// a space.
		for (int i = barPattern.Length-1; i >= 0; i--)
		{
			double width;
			char margen = barPattern[i];
			bool isBar;
			
			if (margen == '1')
			{
				width = this.GetNarrowBarWidth();
				isBar = true;
			}
			else if (margen == '2')
			{
				width = this.GetWideBarWidth();
				isBar = true;
			}
			else
			{
				width = this.GetSpaceWidth();
				isBar = false;
			}

			this.AddModule(isBar, width);
		}
	
		
		if (this.GetShowCheck()==true)
			this.SetResult(this.GetText()); //for text under barcode
	}

	private void BuildBarPattern(string data)
	{
		int d = int.Parse(data);
		if (d < 3 || d > 131070)
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);


		System.Text.StringBuilder bits = new System.Text.StringBuilder();
		int bita = 0;
		int d1 = 0;
		// Each step takes 1 from an odd value or 2 from an even one and then halves it, with '0'
		// separating steps. For example, 6 gives "202" (wide, space, wide), and 4 gives "201",
		// which is drawn as narrow, space, wide.
		while (d > 0)
		{
			bita = d%2;
	
			if (bita==0)
			{
				bits.Append('2');
				d1 = 2;
			}
			else
			{
				bits.Append('1');
				d1 = 1;
			}
			d = (d - d1)/2;

			if (d > 0)
				bits.Append('0');
		}

		//-save string
		barPattern = bits.ToString();
	}
	#endregion	
}
