/*
 * Wraps one list of Invocation entries; GetItems returns the live list itself.
 */
using System.Collections.Generic;

internal sealed class InvocationList
{
    private List<Invocation> items = new List<Invocation>();
    public InvocationList() { }
    internal List<Invocation> GetItems() { return items; }
}
