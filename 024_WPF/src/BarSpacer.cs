/*
 * Builds a row of evenly spaced rectangles for a symbology. SetSpacing accepts only positive
 * counts, and that count sets how many rectangles ResetElements adds.
 */
using System;



internal sealed class BarSpacer : BarcodeSymbology

{

    private int m_spacing = 10;



    //constructor

    public BarSpacer()

    {

    }



    public int GetSpacing()

    {

        return m_spacing;

    }



    public void SetSpacing(int value)

    {

        if (value > 0)

        {

            m_spacing = value;

            return;

        }

        throw new ArgumentException(StringTable.GetCachedString(-809563755));

    }



    //Builds alternating bars, one every other row

    internal override void ResetElements()

    {

        base.ResetElements();

        // Spacing 10 gives count 19. Drawing only on even i yields 10 rectangles, at offsets 0, 2,
        // …, 18 module widths.
        int count = 2 * GetSpacing() - 1;

        bool draw = true;

        for (int i = 0; i < count; i++)

        {

            if (draw)

            {

                EnsureElements().GetItems().Add(new Rect2(0d, i * GetModuleWidth(), GetBarHeight(), GetModuleWidth()));

            }

            draw = !draw;

        }

    }

}
