/*
 * Gives the QR encoder's output the same frame as the Data Matrix variant. After the base build,
 * every module is moved five module sizes right and down. Four one-module-thick bars are then
 * inserted ahead of the modules, enclosing the symbol with a four-module gap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class DinSpecQRCodeBarcode : QRCodeEncoder
{
	internal override void ResetBarCollection()
	{
		base.ResetBarCollection();
		// bounds is read before the shift, so the frame is sized from the unshifted symbol.
		SymbolMetrics bounds = GetBarCollection().GetSize();
		double num = GetModuleSize() * 5.0;
		int count = GetBarCollection().GetRectangles().Count;
		for (int num2 = 0; num2 < count; num2++)
		{
			ModuleRectangle value = GetBarCollection().GetRectangles()[num2];
			GetBarCollection().GetRectangles()[num2] = new ModuleRectangle(value.GetLeft() + num, value.GetTop() + num, value.GetWidth(), value.GetHeight(), value.GetBoolValue());
		}
		// Each bar is inserted at index 0 and the order is reversed, so the list ends top, left,
		// right, bottom, then the modules.
		GetBarCollection().GetRectangles().Insert(0, new ModuleRectangle(0.0, bounds.GetHeight() + GetModuleSize() * 9.0, bounds.GetWidth() + GetModuleSize() * 10.0, GetModuleSize()));
		GetBarCollection().GetRectangles().Insert(0, new ModuleRectangle(bounds.GetWidth() + GetModuleSize() * 9.0, GetModuleSize(), GetModuleSize(), bounds.GetHeight() + GetModuleSize() * 8.0));
		GetBarCollection().GetRectangles().Insert(0, new ModuleRectangle(0.0, GetModuleSize(), GetModuleSize(), bounds.GetHeight() + GetModuleSize() * 8.0));
		GetBarCollection().GetRectangles().Insert(0, new ModuleRectangle(0.0, 0.0, bounds.GetWidth() + GetModuleSize() * 10.0, GetModuleSize()));
	}
}
