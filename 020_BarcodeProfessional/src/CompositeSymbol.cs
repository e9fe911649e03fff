/*
 * Builds a combined symbol from value text split at '|'. An optional second part is encoded by a
 * MicroPdf417Encoder placed on top, and the first part by a DelimitedBarcodeBase placed below it,
 * followed by a short extra bar group on the right. Rectangles from each helper encoder are
 * shifted and appended into this symbol's own collection, after base.ResetBarCollection has
 * cleared it. The narrow and wide widths feed only the stacked part; the main part uses the
 * inherited module width, wide ratio and narrow bar.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Neodynamic.WebControls.BarcodeProfessional;

#region Symbology Implementation


/// <summary>
/// (Internal class)
/// </summary>
internal sealed class CompositeSymbol : BarcodeSymbology
{
	double narrowWidth;
	double wideWidth;

	static string allowedChars = ResourceStrings.GetString(2108197273);
	static string allowedExtChars = ResourceStrings.GetString(2108207487);

	#region Public Methods

	public double GetNarrowWidth()
	{
		return narrowWidth;
	}
	public void SetNarrowWidth(double value)
	{
		narrowWidth = value;
	}
	public double GetWideWidth()
	{
		return wideWidth;
	}
	public void SetWideWidth(double value)
	{
		wideWidth = value;
	}

	#endregion

	#region Internal Methods
	internal override void ResetBarCollection()
	{
		if (GetValueText() == null || GetValueText().Length == 0) 
			throw new BarcodeException(10000);

		// Only the first two pieces are used: "A|B|C" gives data "A" and extended data "B".
		string[] ds = GetValueText().Split('|');

		string data = ds[0];
		string extData = ds.Length > 1 ? ds[1] : String.Empty;

		if (!IsMatchPattern(data, allowedChars))
			throw new BarcodeException(11000);

		if (extData.Length > 0 && !IsMatchPattern(extData, allowedExtChars))
			throw new BarcodeException(11000);


		base.ResetBarCollection();

		double offsetY = 0;

		//extended data
		
		if (extData.Length > 0)
		{
			// Commas become the 0x1D character before encoding.
			extData = extData.Replace(',', (char)0x1d);

			MicroPdf417Encoder sym = new MicroPdf417Encoder();
			sym.SetValueText(extData);
			sym.SetModuleWidth(GetNarrowWidth());
			// The ratio is wide over narrow, so SetNarrowWidth and SetWideWidth must be called
			// first; 0.5 and 1.5 give a ratio of 3.
			sym.SetWideRatio(GetWideWidth() / GetNarrowWidth());
			sym.ResetBarCollection();

			int totalSymbols = sym.GetBarCollection().GetRectangles().Count;
			
			// Each stacked rectangle is replaced by a copy moved right by one module width of this
			// symbol.
			for (int i=0; i < totalSymbols; i++)
			{
				ModuleRectangle db = sym.GetBarCollection().GetRectangles()[i];
				sym.GetBarCollection().GetRectangles()[i] = new ModuleRectangle(db.GetLeft() + GetModuleWidth(), 
															 db.GetTop(), 
															 db.GetWidth(), 
															 db.GetHeight(), 
															 db.GetBoolValue());
			}

			GetBarCollection().GetRectangles().AddRange(sym.GetBarCollection().GetRectangles());


			int rowCount = (int)sym.GetProperties()[ResourceStrings.GetString(2108214101)];

			// Height of the stacked part plus a one-module gap. For example, module 0.5, ratio 3,
			// 4 rows and an own module of 0.33 give 0.5·3·4+0.33 = 6.33.
			offsetY = sym.GetModuleWidth() * sym.GetWideRatio() * rowCount + GetModuleWidth();
		}

		//main data

		DelimitedBarcodeBase mainSymbol = new DelimitedBarcodeBase();
		mainSymbol.SetValueText(data);
		mainSymbol.SetModuleWidth(GetModuleWidth());
		mainSymbol.SetWideRatio(GetWideRatio());
		mainSymbol.SetNarrowBar(GetNarrowBar());
		mainSymbol.SetIsDrawn(false);
		mainSymbol.ResetBarCollection();

		// Main bars move down only when a stacked part exists.
		if (offsetY > 0)
		{
			int totalMainSymbols = mainSymbol.GetBarCollection().GetRectangles().Count;
			
			for (int i=0; i < totalMainSymbols; i++)
			{
				ModuleRectangle db = mainSymbol.GetBarCollection().GetRectangles()[i];
				mainSymbol.GetBarCollection().GetRectangles()[i] = new ModuleRectangle(db.GetLeft(), 
															 db.GetTop() + offsetY, 
															 db.GetWidth(), 
															 db.GetHeight(), 
															 db.GetBoolValue());
			}
		}

		GetBarCollection().GetRectangles().AddRange(mainSymbol.GetBarCollection().GetRectangles());

		// The main width is read now because mainSymbol is reused below and its collection is
		// rebuilt.
		double mainWidth = mainSymbol.GetBarCollection().GetSize().GetWidth();

		mainSymbol.SetXPosition(0);
		mainSymbol.SetValueText(ResourceStrings.GetString(2108218217));
		double heightFactor = 0.25;
		// Bars in the extra group are 25% taller than the main narrow bar.
		mainSymbol.SetNarrowBar(mainSymbol.GetNarrowBar() * (1 + heightFactor));
		mainSymbol.ResetBarCollection();

		double gap = 10 * GetModuleWidth();

		// Copies rectangles 5 through 9, so the rebuilt collection needs at least ten entries.
		// Each is placed relative to rectangle 5, ten modules past the main width. Tops are raised
		// by half the added height to center the group; a narrow bar of 20 adds 5, so tops rise by
		// 2.5.
		for (int i = 5; i < 10; i++)
		{
			ModuleRectangle db = mainSymbol.GetBarCollection().GetRectangles()[i];
			ModuleRectangle first = mainSymbol.GetBarCollection().GetRectangles()[5];
			GetBarCollection().GetRectangles().Add(new ModuleRectangle(mainWidth + gap + db.GetLeft() - first.GetLeft(), 
														 db.GetTop() + offsetY - GetNarrowBar() * heightFactor / 2, 
														 db.GetWidth(), 
														 db.GetHeight(), 
														 db.GetBoolValue()));
		}

		ApplyLayout();
		
	}

	protected void ApplyLayout()
	{
	}


	/// <summary>
	/// Returns true without checking; the checks that can fail are the exceptions thrown in
	/// ResetBarCollection.
	/// </summary>
	public override bool IsValid()
	{
		return true;
	}


	#endregion
}
#endregion
