using System.Collections.Generic;
using System.IO;

namespace Neodynamic.WebControls.ImageDraw
{
  /// <summary>
  /// Get image meta data; currently supporting EXIF meta data only.
  /// </summary>
  public class ImageMetaDataReader
  {
    public ImageMetaDataReader()
    {    
    }

    /// <summary>
    /// Gets all the EXIF meta data in a dictionary keyed by EXIF tag.
    /// </summary>
    /// <param name="imageFileName">The input image</param>
    static public Dictionary<ExifTags, string> GetExifMetadata(string imageFileName)
    {
      // The file is opened read-only and closed when the call returns, including when reading
      // throws.
      using (FileStream fs = new FileStream(imageFileName, FileMode.Open, FileAccess.Read))
      using (ExifReader exif = new ExifReader(fs))
      {
        return exif.ReadExifTags();
      }
    }

    /// <summary>
    /// Returns the EXIF meta data value for a given EXIF tag.
    /// </summary>
    /// <param name="imageFileName">The input image</param>
    /// <param name="exifTag">The ExifTag</param>
    static public string GetExifMetadata(string imageFileName, ExifTags exifTag)
    {
      Dictionary<ExifTags, string> exifDict = GetExifMetadata(imageFileName);

      // A missing tag and a tag stored with an empty value both come back as an empty string, so
      // callers cannot tell them apart.
      if (exifDict != null && exifDict.ContainsKey(exifTag))
      {
        return exifDict[exifTag];
      }

      return string.Empty;
    }

    internal static Dictionary<ExifTags, string> ReadExifMetadata(Stream stream)
    {
      using (ExifReader exif = new ExifReader(stream))
      {
        return exif.ReadExifTags();
      }
    }

    /// <summary>
    /// Same lookup as the file overload, but reads from a caller-supplied stream.
    /// </summary>
    internal static string ReadExifTag(Stream stream, ExifTags exifTag)
    {
      Dictionary<ExifTags, string> exifDict = ReadExifMetadata(stream);

      if (exifDict != null && exifDict.ContainsKey(exifTag))
      {
        return exifDict[exifTag];
      }

      return string.Empty;
    }
  }
}
