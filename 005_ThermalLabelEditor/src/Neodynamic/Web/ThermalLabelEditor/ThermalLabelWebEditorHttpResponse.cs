namespace Neodynamic.Web.ThermalLabelEditor
{
    /// <summary>
    /// Plain data holder for the editor's reply. It can carry only one extra header, as a single
    /// name and value pair.
    /// </summary>
    public class ThermalLabelWebEditorHttpResponse
    {
        /// <summary>
        /// Content from editor
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// ContentType of response from editor
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// HeaderName to send bock in response from editor
        /// </summary>
        public string HeaderName { get; set; }

        /// <summary>
        /// HeaderValue to send bock in response from editor
        /// </summary>
        public string HeaderValue { get; set; }
    }
}
