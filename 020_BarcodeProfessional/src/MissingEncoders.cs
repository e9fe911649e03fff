using System;

// Encoder bodies that the settings create but that no part of the sources holds, under any name
// (each edition of the engine lacks them too). Each keeps the settings the settings pass to it;
// building the symbol stops with NotSupportedException naming what is missing.

internal static class MissingEncoder
{
    internal static NotSupportedException Fail(string what)
    {
        return new NotSupportedException("The " + what + " is not in the sources.");
    }
}

/// <summary>Plessey: the bar layout that follows the checks (the other half of the class).</summary>
internal sealed partial class LimitedLengthBarcode
{
    private void lg()
    {
        throw MissingEncoder.Fail("Plessey bar layout");
    }
}
