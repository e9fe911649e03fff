using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;

/// <summary>
/// Helpers of the fonts and image URLs: resolves a custom font file (a file path or a path of
/// the web application) and loads it, gives the absolute URL prefix of the current request, and
/// hashes encoded image bytes.
/// </summary>
internal static class FontFileLoader
{
    /// <summary>
    /// The path itself when the file exists, else the file that the path maps to in the current
    /// web application, else an empty string.
    /// </summary>
    internal static string ResolveFilePath(string path)
    {
        if (File.Exists(path))
            return path;
        if (HttpContext.Current != null)
        {
            try
            {
                string mapped = HttpContext.Current.Server.MapPath(path);
                if (File.Exists(mapped))
                    return mapped;
            }
            catch (HttpException)
            {
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Adds the font file to the collection and returns a font of the family at the index.
    /// </summary>
    internal static Font CreateCustomFont(PrivateFontCollection pfc, int familyIndex, string path, float size, FontStyle style, GraphicsUnit unit)
    {
        pfc.AddFontFile(path);
        return new Font(pfc.Families[familyIndex], size, style, unit);
    }

    /// <summary>
    /// Scheme, host and port of the current request, the prefix of an absolute image URL.
    /// </summary>
    internal static string GetServerUrl()
    {
        return HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority);
    }

    /// <summary>
    /// Hex MD5 of the stream's bytes; the stream's position is left as it is.
    /// </summary>
    internal static string GetMd5Hex(MemoryStream ms)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(ms.ToArray());
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
