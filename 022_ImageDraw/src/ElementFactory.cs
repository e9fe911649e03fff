/*
 * Maps each concrete drawing element type to a resource-string name and back, so an element's kind
 * can be stored as text and rebuilt later. GetElementName and CreateElement use the same eleven
 * resource ids, so a name produced by one is recognised by the other. Adding an element type means
 * adding a branch with the same id to both methods.
 */
using System;
using Neodynamic.WebControls.ImageDraw;

internal sealed class ElementFactory {
    public ElementFactory() {
    }
    /// <summary>
    /// The tests run in order and the first match wins, because `is` also matches subclasses. A
    /// subclass of a type listed earlier would therefore get that earlier name. A type with no
    /// branch throws ArgumentException.
    /// </summary>
    public static string GetElementName(Element element) {
        if (element is ImageElement) {
            return ResourceStrings.GetString(-684617412);
        }
        if (element is TextElement) {
            return ResourceStrings.GetString(-684617419);
        }
        if (element is LineShapeElement) {
            return ResourceStrings.GetString(-684617266);
        }
        if (element is OvalShapeElement) {
            return ResourceStrings.GetString(-684617256);
        }
        if (element is PolygonShapeElement) {
            return ResourceStrings.GetString(-684617262);
        }
        if (element is RectangleShapeElement) {
            return ResourceStrings.GetString(-684617236);
        }
        if (element is StarShapeElement) {
            return ResourceStrings.GetString(-684617242);
        }
        if (element is WordArtElement) {
            return ResourceStrings.GetString(-684617232);
        }
        if (element is CalloutShapeElement) {
            return ResourceStrings.GetString(-684617334);
        }
        if (element is RichTextElement) {
            return ResourceStrings.GetString(-684617340);
        }
        if (element is PathShapeElement) {
            return ResourceStrings.GetString(-684617314);
        }
        throw new ArgumentException(ResourceStrings.GetString(-684617303));
    }
    /// <summary>
    /// Uses ordinary case-sensitive string equality. An unrecognised or null name returns null
    /// rather than throwing, so callers must check the result.
    /// </summary>
    public static Element CreateElement(string name) {
        if (name == ResourceStrings.GetString(-684617412)) {
            return new ImageElement();
        }
        if (name == ResourceStrings.GetString(-684617419)) {
            return new TextElement();
        }
        if (name == ResourceStrings.GetString(-684617266)) {
            return new LineShapeElement();
        }
        if (name == ResourceStrings.GetString(-684617256)) {
            return new OvalShapeElement();
        }
        if (name == ResourceStrings.GetString(-684617262)) {
            return new PolygonShapeElement();
        }
        if (name == ResourceStrings.GetString(-684617236)) {
            return new RectangleShapeElement();
        }
        if (name == ResourceStrings.GetString(-684617242)) {
            return new StarShapeElement();
        }
        if (name == ResourceStrings.GetString(-684617232)) {
            return new WordArtElement();
        }
        if (name == ResourceStrings.GetString(-684617334)) {
            return new CalloutShapeElement();
        }
        if (name == ResourceStrings.GetString(-684617340)) {
            return new RichTextElement();
        }
        if (name == ResourceStrings.GetString(-684617314)) {
            return new PathShapeElement();
        }
        return null;
    }
}
