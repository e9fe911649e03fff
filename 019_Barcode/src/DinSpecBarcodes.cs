// The DIN SPEC 91406 frames of QR Code and Data Matrix and the Tri-Optic variant of Code 39:
// part 024's FramedBarcode, GuardBarsLayout and StartStopBarcode (the classes its engine builds
// for these symbologies), ported onto this part's encoders under the names this part calls them.

/// <summary>DIN SPEC 91406 QR Code: the symbol inside a one-module frame with a four-module gap.</summary>
internal sealed class DinSpecQRCodeBarcode : QrCodeEncoder
{
	internal override void BuildGeometry()
	{
		base.BuildGeometry();
		Point2D size = this.GetGeometry().GetBounds();
		// The symbol is moved 5 modules right and down to make room for a one-module frame,
		// leaving a 4-module gap inside it.
		double offset = GetModuleRatio() * 5d;
		int count = this.GetGeometry().GetElements().Count;
		for (int i = 0; i < count; i++)
		{
			BoundingBox t = this.GetGeometry().GetElements()[i];
			this.GetGeometry().GetElements()[i] = new BoundingBox(t.Left() + offset, t.Top() + offset, t.Width(), t.Height(), t.IsFilled());
		}
		// Frame bars are inserted at the front, in reverse order: top, left, right, bottom.
		this.GetGeometry().GetElements().Insert(0, new BoundingBox(0d, size.GetY() + GetModuleRatio() * 9d, size.GetX() + GetModuleRatio() * 10d, GetModuleRatio()));
		this.GetGeometry().GetElements().Insert(0, new BoundingBox(size.GetX() + GetModuleRatio() * 9d, GetModuleRatio(), GetModuleRatio(), size.GetY() + GetModuleRatio() * 8d));
		this.GetGeometry().GetElements().Insert(0, new BoundingBox(0d, GetModuleRatio(), GetModuleRatio(), size.GetY() + GetModuleRatio() * 8d));
		this.GetGeometry().GetElements().Insert(0, new BoundingBox(0d, 0d, size.GetX() + GetModuleRatio() * 10d, GetModuleRatio()));
	}
}

/// <summary>DIN SPEC 91406 Data Matrix: the symbol inside a one-module frame with a four-module gap.</summary>
internal sealed class DinSpecDataMatrixBarcode : ChecksumBase
{
	internal override void BuildGeometry()
	{
		// The base layout is built first so its bounds can size the frame.
		base.BuildGeometry();
		Point2D bounds = GetGeometry().GetBounds();
		double offset = GetModuleSize() * 5d;
		int count = GetGeometry().GetElements().Count;
		for (int i = 0; i < count; i++)
		{
			BoundingBox item = GetGeometry().GetElements()[i];
			GetGeometry().GetElements()[i] = new BoundingBox(item.Left() + offset, item.Top() + offset, item.Width(), item.Height(), item.IsFilled());
		}
		GetGeometry().GetElements().Insert(0, new BoundingBox(0d, bounds.GetY() + GetModuleSize() * 9d, bounds.GetX() + GetModuleSize() * 10d, GetModuleSize()));
		GetGeometry().GetElements().Insert(0, new BoundingBox(bounds.GetX() + GetModuleSize() * 9d, GetModuleSize(), GetModuleSize(), bounds.GetY() + GetModuleSize() * 8d));
		GetGeometry().GetElements().Insert(0, new BoundingBox(0d, GetModuleSize(), GetModuleSize(), bounds.GetY() + GetModuleSize() * 8d));
		GetGeometry().GetElements().Insert(0, new BoundingBox(0d, 0d, bounds.GetX() + GetModuleSize() * 10d, GetModuleSize()));
	}
}

/// <summary>Tri-Optic: full-ASCII Code 39 framed by '$' instead of '*', with no check character.</summary>
internal sealed class TriOpticBarcode : Code39Barcode
{
	protected override char StartChar()
	{
		return '$';
	}

	protected override char StopChar()
	{
		return '$';
	}

	internal override void BuildGeometry()
	{
		this.SetIncludeChecksum(false);
		this.SetIsPrintable(false);
		this.SetExtendedMode(true);
		base.BuildGeometry();
	}
}
