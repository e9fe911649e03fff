using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.Caching;
using Neodynamic.WebControls.ImageDraw;

/// <summary>
/// The HTTP side of the controls: answers the image requests whose URLs ImageDrawRenderer
/// .RegisterImageSource writes (the page itself with RenderingMethod.PostRequest, or the control
/// registered as an HTTP handler). The query string names the caching method and the image id;
/// the image comes from the memory cache, the disk folder or the SQL Server table, and ends the
/// response. Requests without a query string are not image requests and pass through.
/// </summary>
internal static class ImageRequestProcessor
{
    internal static void RenderImage(HttpContext context)
    {
        if (context == null || context.Request.QueryString.Count == 0)
            return;

        HttpRequest request = context.Request;
        HttpResponse response = context.Response;

        // The transparent placeholder that the PNG workaround for old browsers points src at.
        string placeholder = request.QueryString[AppSettingKeys.os];
        if (placeholder != null && placeholder == AppSettingKeys.os)
        {
            using (Bitmap blank = ImageLoader.CreateBlankBitmap(1, 1))
            {
                response.Clear();
                response.ContentType = GetContentType(ImageFormat.Gif);
                response.BinaryWrite(ImageLoader.ToBytes(blank, ImageFormat.Gif));
            }
            response.End();
            return;
        }

        string id = request.QueryString[AppSettingKeys.op];
        if (id == null || id.Length == 0)
            return;

        string method = request.QueryString[AppSettingKeys.oq];
        response.Clear();
        switch (method)
        {
            case "1":
                // Disk: the image file (id holds the name and extension) in the configured folder.
                string folder = ConfigurationManager.AppSettings[AppSettingKeys.ox];
                if (!Directory.Exists(folder))
                    folder = context.Server.MapPath(folder);
                string file = Path.Combine(folder, Path.GetFileName(id));
                if (!File.Exists(file))
                {
                    response.StatusCode = 404;
                    break;
                }
                response.ContentType = GetContentType(ImageLoader.ParseImageFormat(Path.GetExtension(file).TrimStart('.')));
                response.WriteFile(file);
                break;
            case "2":
                ContentRepository.WriteContentToResponse(context, id);
                break;
            default:
                // No method (-1) or memory (0): the entry the page stored in the cache.
                CacheEntry entry = context.Cache[id] as CacheEntry;
                if (entry == null || entry.GetBytes() == null)
                {
                    response.StatusCode = 404;
                    break;
                }
                response.ContentType = GetContentType(ImageLoader.ParseImageFormat(entry.GetText()));
                response.BinaryWrite(entry.GetBytes());
                break;
        }
        response.End();
    }

    /// <summary>
    /// Whether the memory cache holds an image under the name.
    /// </summary>
    internal static bool IsCachedInMemory(string name)
    {
        return HttpRuntime.Cache[name] != null;
    }

    static string GetContentType(ImageFormat format)
    {
        foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
        {
            if (codec.FormatID == format.Guid)
                return codec.MimeType;
        }
        return "application/octet-stream";
    }
}
