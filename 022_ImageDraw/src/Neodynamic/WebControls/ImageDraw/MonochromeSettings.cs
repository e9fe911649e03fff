/*
 * Holds the options for monochrome conversion: a dither method, a threshold and a reverse flag,
 * which start as FloydSteinberg, 50 and false.
 */
namespace Neodynamic.WebControls.ImageDraw
{
    using System;

    public class MonochromeSettings
    {
        private DitherMethod _DitherMethod = DitherMethod.FloydSteinberg;
        private int _Threshold = 50;
        private bool _ReverseEffect;

        public DitherMethod DitherMethod
        {
            get  
            {  
                return this._DitherMethod;
            }
            set
            {
                this._DitherMethod = value;
            }
        }

        public int Threshold
        {
            get
            {
                return this._Threshold;
            }
            set
            {
                // 0x64 is 100, so 0 to 100 inclusive is accepted; any other value throws before
                // the field changes.
                if (value < 0 || value > 0x64)
                {
                    throw new ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684615353));
                }
                this._Threshold = value;
            }
        }

        public bool ReverseEffect
        {
            get
            {
                return this._ReverseEffect;
            }
            set
            {
                this._ReverseEffect = value;
            }
        }
    }
}
