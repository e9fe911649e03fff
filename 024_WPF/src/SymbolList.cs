using System.Collections.Generic;
using System.Windows;

//Keeps the command invocations within a list
internal sealed class SymbolList
{
    /// <summary>
    /// The list is returned directly, so callers change it in place.
    /// </summary>
    private List<CommandInvocation> symbols = new List<CommandInvocation>();

    internal List<CommandInvocation> GetSymbols()
    {
        return symbols;
    }
}
