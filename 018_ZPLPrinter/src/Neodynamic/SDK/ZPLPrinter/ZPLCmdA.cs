/*
 * Parses the ^A font command. ParseArguments removes a fixed string from the text, splits it on
 * the separator, and fills in font, orientation, height and width. Any parameter that is missing
 * or blank keeps its default: an empty font name, or -1 for height and width.
 */
using System;

namespace Neodynamic.SDK.ZPLPrinter
{
    //^A Command - Font List
    //see http://www.zebra.com/content/dam/support-dam/en/documentation/unrestricted/guide/software/zpl-zbi2-pm-en.pdf
    // fonts: http://www.zebra.com/content/dam/support-dam/en/documentation/unrestricted/guide/software/zpl-zbi2-comprehensive-en.pdf 
    public class ZPLCmdA : ZPLCmd
    {

        public override ZPL Name { get { return ZPL.A; } }


        /// <summary>
        /// A height or width of -1 marks a value the command did not supply.
        /// </summary>
        string _f = string.Empty;
        char _o;
        float _h = -1f;
        float _w = -1f;

        public string FontName { get { return _f; } set { _f = value; } }
        public char Orientation { get { return _o; } set { _o = value; } }
        public float Height { get { return _h; } set { _h = value; } }
        public float Width { get { return _w; } set { _w = value; } }

        internal override void ParseArguments(string cmdAsText, char separator)
        {
            // A height whose uppercase text appears anywhere in this string is skipped, so _h
            // stays -1.
            string _allowedCharacterHeightValues = StringTable.buo(-1374001970);
            string[] _params = cmdAsText.Replace(StringTable.buo(-1373929785), string.Empty).Split(separator);
            
            if (_params.Length > 0)
            {
                if (!String.IsNullOrWhiteSpace(_params[0]))
                {
                    // The first character is the font and the second the orientation, so "0N"
                    // gives font "0" and orientation 'N'. Any further characters are ignored.
                    if (_params[0].Length > 0)
                        _f = _params[0][0].ToString().ToUpperInvariant();

                    if (_params[0].Length > 1)
                        _o = _params[0].ToUpperInvariant()[1];
                }
            }

            // Math.Abs keeps the parsed height non-negative.
            if (_params.Length > 1)
                if (!string.IsNullOrWhiteSpace(_params[1]))
                    if (_allowedCharacterHeightValues.IndexOf(_params[1].ToUpperInvariant()) < 0)
                        _h = System.Math.Abs(ChecksumHelper.ReadValueF(_params[1], _h, true));

            // Width is parsed the same way and is also made non-negative.
            if (_params.Length > 2)
                if (!string.IsNullOrWhiteSpace(_params[2]))
                    _w = System.Math.Abs(ChecksumHelper.ReadValueF(_params[2], _w, true));

            //skip 3rd param (Indicates the height, in printer’s dots, of each bitmapped
            //character.) We do not need this here since the printer is who render the font.

            if (_f == "A")
                _f = "0"; //make sure we assign default font 0
        }

    }
}
