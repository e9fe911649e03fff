/*
 * Keeps one list of encoding requests and returns that same list instance to every caller.
 */
using System.Collections.Generic;

internal sealed class ElementContainer
{

    private List<EncodingRequest> elements = new List<EncodingRequest>();

    internal List<EncodingRequest> GetElements()
    {
        return this.elements;
    }

}
