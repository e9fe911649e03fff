/*
 * Builds the DataMatrix bars, then moves every element five modules right and down and adds a
 * one-module frame around them. The frame is sized from the bounds taken before the move plus ten
 * modules. Each frame bar is inserted at index 0, so the list begins with top, left, right,
 * bottom.
 */
using System;

internal sealed class FrameLayoutEncoder : DataMatrixBarcode
{
	internal override void Initialize()
	{
		base.Initialize();

		int i;
		double offset;
		int j;
		Point2D pb = GetOrCreateBars().ComputeBounds();

		offset = ModuleSize() * 5;

		for (j = GetOrCreateBars().GetElements().Count, i = 0; i < j; i++)
		{
			BoundingBox bar = GetOrCreateBars().GetElements()[i];

			GetOrCreateBars().GetElements()[i] = new BoundingBox(bar.get_X() + offset, bar.get_Y() + offset, bar.get_Width(), bar.get_Height(), bar.get_Flag());
		}

		GetOrCreateBars().GetElements().Insert(0, new BoundingBox(0, pb.GetY() + ModuleSize() * 9, pb.GetX() + ModuleSize() * 10, ModuleSize()));

		//Right bar
		GetOrCreateBars().GetElements().Insert(0, new BoundingBox(pb.GetX() + ModuleSize() * 9, ModuleSize(), ModuleSize(), pb.GetY() + ModuleSize() * 8));

		//Left bar
		GetOrCreateBars().GetElements().Insert(0, new BoundingBox(0, ModuleSize(), ModuleSize(), pb.GetY() + ModuleSize() * 8));

		GetOrCreateBars().GetElements().Insert(0, new BoundingBox(0, 0, pb.GetX() + ModuleSize() * 10, ModuleSize()));
	}
}
