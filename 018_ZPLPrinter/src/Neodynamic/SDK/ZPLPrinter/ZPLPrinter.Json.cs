using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Neodynamic.SDK.ZPLPrinter
{
    public partial class ZPLPrinter
    {
        /// <summary>
        /// Makes a printer from the text ToJson wrote: its settings, then the stored formats,
        /// graphics and fonts, which have no setter. The licence owner and key are not in the text,
        /// so the printer made here is unlicensed.
        /// </summary>
        private static ZPLPrinter DeserializeFromJson(string zplPrinterJson)
        {
            JObject json = JObject.Parse(zplPrinterJson);
            ZPLPrinter printer = new ZPLPrinter(string.Empty, string.Empty);

            JToken formats = json["Formats"], graphics = json["Graphics"], fonts = json["NonResidentFonts"];
            json.Remove("Formats");
            json.Remove("Graphics");
            json.Remove("NonResidentFonts");
            JsonSerializer.CreateDefault().Populate(json.CreateReader(), printer);

            if (formats != null && formats.Type == JTokenType.Object)
                foreach (KeyValuePair<string, ZPLFormat> format in formats.ToObject<Dictionary<string, ZPLFormat>>())
                    printer._printer.Resources.ZplFormats[format.Key] = format.Value;

            if (graphics != null && graphics.Type == JTokenType.Object)
                foreach (KeyValuePair<string, ZPLCmdGF> graphic in graphics.ToObject<Dictionary<string, ZPLCmdGF>>())
                    printer._printer.Resources.Graphics[graphic.Key] = graphic.Value;

            if (fonts != null && fonts.Type == JTokenType.Object)
                foreach (KeyValuePair<string, byte[]> font in fonts.ToObject<Dictionary<string, byte[]>>())
                    printer._printer.Resources.ZplFonts[font.Key] = font.Value;

            return printer;
        }
    }
}
