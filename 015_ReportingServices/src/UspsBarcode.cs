/*
 * Draws a stack of equal horizontal bars separated by equal gaps, each one module high, after the
 * base setup.
 */
using System;
using Neodynamic.ReportingServices;

internal sealed class UspsBarcode : BarcodeEncoder
{
    private int horizontalBars = 10;

    public UspsBarcode()
    {
    }

    public int GetHorizontalBars()
    {
        return this.horizontalBars;
    }

    public void SetHorizontalBars(int horizontalBars)
    {
        if (horizontalBars > 0)
        {
            this.horizontalBars = horizontalBars;
        }
        else
        {
            throw new System.ArgumentException("USPS Horizontal Bars must be an integer greater than zero.");
        }
    }

    internal override void Initialize()
    {
        base.Initialize();

        // Bars fill the even slots of 2n−1. With the default 10, slots 0, 2, …, 18 give ten bars
        // at y = module width × slot, with nine gaps between them.
        int size = 2 * GetHorizontalBars() - 1;
        bool lastWasEmpty = true;
        for (int i = 0; i < size; i++)
        {
            if (lastWasEmpty)
            {
                this.GetOrCreateBars().GetElements().Add(new BoundingBox(0.0, this.GetModuleWidth() * i, this.GetBarWidth(), this.GetModuleWidth()));
            }
            lastWasEmpty = !lastWasEmpty;
        }
    }
}
