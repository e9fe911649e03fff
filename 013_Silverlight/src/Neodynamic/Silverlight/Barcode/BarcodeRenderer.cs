/*
 * Lays out a two-row linear symbol with a one-module separator between the rows, and can stack a
 * two-dimensional composite symbol above it. EncodeBars parses the code into a number and gets a
 * width string from EncodeValue. It splits that string into two halves and converts each half to
 * modules with ToBars. From the two module strings it derives the separator, then adds the bars of
 * row one, the separator and row two to Layout(). When mode > 0, those bars are moved below a
 * PDF417-style composite, and a gap row is filled with extra rectangles based on row one's module
 * pattern.
 */
using System;

namespace Neodynamic.Silverlight.Barcode
{
    internal sealed class BarcodeRenderer : PostalEncoder
    {
        public BarcodeRenderer()
            : base()
        {                   
        }

        protected override Int16 CompositeLevel
        {
            get { return 2; }
        }
        
        protected override void EncodeBars()
        {
            
        // `mode` also selects the composite symbol further down, and this method can change it to
        // 2.
        isExtendedMode = mode > 0;
        
        
        String digits ="";
        if (isExtendedMode)
        {
        // The code is zero-padded to 13 digits; in extended mode a StringTable prefix goes in
        // front. Int64.Parse throws FormatException for a non-digit and OverflowException past
        // Int64.MaxValue.
        digits = StringTable.Get(1554885568) + Code().PadLeft(13, '0');
        }
        else
        {
        digits = Code().PadLeft(13, '0');
        }
        Int64 number = Int64.Parse(digits);        
        String encoded = EncodeValue(number);
        
        
        // Integer division puts any extra character of an odd-length string into t2. Each half
        // then gets the StringTable marker on its open side.
        int half = encoded.Length / 2 ;
        
        String t1 = encoded.Substring(0, half) + StringTable.Get(1554878109);
        
        String t2 = StringTable.Get(1554878109) + encoded.Substring(half);
                
        // c1 and c2 are read module by module as '0'/'1' characters below, and c2 must be at least
        // as long as c1.
        String c1 = ToBars(t1, false);        
        String c2 = ToBars(t2, true);
        
        System.Text.StringBuilder separator = new System.Text.StringBuilder();
                
        int i, j, l;
        l = c1.Length;
        
        // Where c1 and c2 agree, the separator module is the opposite of that module. Where they
        // differ, it is the opposite of the previous separator module. Example before forcing: c1
        // = "1100" and c2 = "1010" give "0101".
        separator.Append('0');
        for (i = 1; i < l; i++)
        {
            if (c1[i] == c2[i])
            {
                separator.Append((c1[i] == '1') ? '0': '1');
            }
            else
            {
                separator.Append((separator[i - 1] == '1') ? '0': '1');
            }
        }
                
        // Forces the first and last four separator modules to '0'. This needs l of at least 4.
        for (j = 0; j < 4; j++)
        {
            separator[j] = '0';
            separator[l - (j+1)] = '0';
        }

        // From here on, `half` holds the separator length for the loop below.
        half = l;
        String t3 = (separator.ToString());

        var rowOneHeight = 5 * this.ModuleWidth();
        var rowTwoHeight = 7 * this.ModuleWidth();
        var separatorHeight = this.ModuleWidth();
        
        var rowOnePattern = new System.Text.StringBuilder();
        
        Boolean isBar;
        
        isBar = true;    
        // Row one starts one module in and skips t1[0]. Each digit is an element width in modules,
        // drawn alternately as bar and space starting with a bar, 5 modules tall at top 0.
        // rowOnePattern records each element padded with '1' for a bar or '0' for a space up to
        // that width.
        CurrentX(this.ModuleWidth());
               
        for (i = 1; i < t1.Length; i++)
        {
            this.AddBar(isBar, this.ModuleWidth() * (t1[i] - '0'), rowOneHeight, 0);
            rowOnePattern.Append((isBar) ? (StringTable.Get(1554885568)).PadRight(t1[i] - '0', '1') : (StringTable.Get(1554889394)).PadRight(t1[i] - '0', '0'));
            isBar = !isBar;
        }
        CurrentX(0);
        
        
        for (i = 0; i < half; i++)
        {
            // Without an adjustment, each separator module goes through AddBar at height one
            // module, directly below row one.
            if  (BarWidthAdjustment() == 0)
            {
            this.AddBar(t3[i] == '1', this.ModuleWidth(), separatorHeight, rowOneHeight);
            }
            else
            {
                if (t3[i] == '1')
                {
                    // Each '1' module is raised and lengthened by BarWidthAdjustment. Within a run
                    // of '1' modules, only the last one is also widened by it.
                    if (i < half - 1 && t3[i+1] == '1')
                    {
                        Layout().Bars().Add(new BoundingRect(CurrentX(), rowOneHeight - BarWidthAdjustment(),this.ModuleWidth(), this.ModuleWidth() + BarWidthAdjustment()));    
                    }
                    else
                    {
                        Layout().Bars().Add(new BoundingRect(CurrentX(), rowOneHeight - BarWidthAdjustment(),this.ModuleWidth()+BarWidthAdjustment(), this.ModuleWidth() + BarWidthAdjustment()));
                    }
                }
                   // The rectangles are added directly instead of through AddBar, so CurrentX has
                   // to be advanced by hand for every module.
                   CurrentX(CurrentX() + this.ModuleWidth());
            }
        }
       CurrentX(0);
        
        // Row two starts at x = 0 and includes t2[0]. It is 7 modules tall and sits below row one
        // and the separator.
        isBar = true;
               
        for (j = 0; j < t2.Length; j++)
        {            
            this.AddBar(isBar, this.ModuleWidth() * (t2[j] - '0'), rowTwoHeight, separatorHeight + rowOneHeight);
            isBar = !isBar;      
        }
        
        
        if (DisplayCode())
        {
            int start = 0;
            
            // A 14-digit string means a prefix was added in extended mode, so it is skipped. The
            // 13 digits shown get Gs1CheckDigit appended after a StringTable prefix.
            if (digits.Length == 14)
            {
                start = 1;
            }
            
            String t4 = digits.Substring(start, 13);
            
            SetDisplayText(StringTable.Get(1554877544) + t4 + BarcodeBase.Gs1CheckDigit(t4));           
        }
        
        var offset = 0.0;
        
        
        if (mode > 0)
        {
            
            BarcodeBase composite = null;
            
            if (mode == 1)
            {
                // Any exception while building the larger composite falls back to mode 2, the
                // MicroPdf417Encoder path below.
                try
                {
                    composite = new Pdf417Barcode2();
                    ((Pdf417Barcode2)composite).SecurityLevel = this.CompositeLevel;
                    composite.Code(ExtraOptions);
                    composite.ModuleWidth(this.ModuleWidth());
                    composite.WideRatio(WideRatio());
                    composite.BuildBarcode();
                }
                catch
                {
                    mode = 2;
                }
            }
            
         
            if (mode == 2)
            {
                composite = new MicroPdf417Encoder();
                ((MicroPdf417Encoder)composite).compactionMode = this.CompositeLevel;
                composite.Code(ExtraOptions);
                composite.ModuleWidth(this.ModuleWidth());
                composite.WideRatio(WideRatio());
                composite.BuildBarcode();
            }

            if (composite.Layout().Bars().Count > 0)
            {
                // The linear bars are moved aside, and the layout is rebuilt with the composite
                // bars first, followed by the linear bars placed under them.
                var linearLayout = new BarLayout();
                                                
                linearLayout.Bars().AddRange(Layout().Bars());
                Layout().Bars().Clear();

                var compositeBounds = composite.Layout().ComputeBounds();
                var linearBounds = linearLayout.ComputeBounds();

                offset = this.ModuleWidth();
             
                var compositeHeight = compositeBounds.GetHeight();

                
                // Composite bars are shifted right by one module.
                for (j = 0; j < composite.Layout().Bars().Count; j++)
                {
                    var rect = composite.Layout().Bars()[j];
                    rect.SetLeft(rect.GetLeft() + offset);
                    composite.Layout().Bars()[j] = rect;
                }
                
                Layout().Bars().AddRange(composite.Layout().Bars());
                
                // Linear bars move down by the composite height plus one module, leaving a
                // one-module gap row at top compositeHeight.
                for (j = 0; j < linearLayout.Bars().Count; j++)
                {
                    var linearRect = linearLayout.Bars()[j];
                    linearRect.SetTop(linearRect.GetTop() + (compositeHeight + this.ModuleWidth()));
                    linearLayout.Bars()[j] = linearRect;
                }
                
                Layout().Bars().AddRange(linearLayout.Bars());
                
              
                // Fills the gap row with one-module rectangles starting 5 modules in, skipping the
                // first and last four pattern entries. Up to index 17 and past index 32, every
                // space module gets one. Between 18 and 32, spaces alternate rect/no rect,
                // restarting with a rect after each bar.
                var x = 5 * this.ModuleWidth();
              
                for (i = 4; i < rowOnePattern.Length - 4; i++)
                {                    
                    if (i <=17 && rowOnePattern[i] == '0')
                    {
                        Layout().Bars().Add(new BoundingRect(x, compositeHeight, this.ModuleWidth(), this.ModuleWidth(), true));
                    }
                    else if (i > 17 && i <= 32)
                    {
                        
                        // A space right after a bar restarts the alternation. Otherwise isBar
                        // keeps its earlier value, which is the row-two loop's final value if a
                        // space run crosses index 18.
                        if (rowOnePattern[i] == '0' && rowOnePattern[i-1] == '1')
                        {
                            isBar = true;
                        }
                        
                        if (rowOnePattern[i] == '0' )
                        {
                            if (isBar)
                            {
                                Layout().Bars().Add(new BoundingRect(x, compositeHeight, this.ModuleWidth(), this.ModuleWidth(), true));
                            }
                        }
                        
                        if (rowOnePattern[i] == '0')
                        {
                            isBar = !isBar;
                        }                        
                    }
                    else if (i > 32 && rowOnePattern[i] == '0')
                    {
                        Layout().Bars().Add(new BoundingRect(x, compositeHeight, this.ModuleWidth(), this.ModuleWidth(), true));
                    }
                    
                    // x advances one module per pattern entry, whether or not a rectangle was
                    // added.
                    x += this.ModuleWidth();
                }

            }
        }

    }
}
}
