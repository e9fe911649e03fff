/*
 * Button that shows a fixed image decoded from a Base64 string resource, never displays text and
 * defaults to 32 by 24 pixels. If decoding or image loading throws, the exception is swallowed and
 * the button has no image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal sealed class ImageButton : Button
{
    private string Base64Code = ResourceStrings.LookupString(-1963419301);

    public ImageButton()
    {
        try
        {
            base.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(this.Base64Code)));
        }
        catch
        {
        }
    }

    public override string Text
    {
        get
        {
            return base.Text;
        }
        set
        {
            base.Text = string.Empty;
        }
    }

    protected override Size DefaultSize
    {
        get
        {
            return new Size(32, 24);
        }
    }
}
