using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using SkiaSharp;

namespace Neodynamic.SDK.ZPLPrinter
{
    public class ZPLCmdConverter : JsonCreationConverter<ZPLCmd>
    {
        /// <summary>
        /// This creates an empty command of the type stored in the JSON "Name" field, always with
        /// '^' as the prefix. A missing name, an invalid value or a failed creation returns null
        /// instead of throwing.
        /// </summary>
        protected override ZPLCmd Create(Type objectType, JObject jObject)
        {

            try
            {
                return ZplParser.CreateCommand((ZPL)jObject["Name"].Value<int>(), '^');
            }
            catch
            {
                return null;
            }
        }
    }
     
}
