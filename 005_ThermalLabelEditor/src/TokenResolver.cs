using System;

/// <summary>
/// Maps a model string to one of seven cached resource strings by testing ordered groups of
/// alternatives, returning null when none matches. Every comparison value is looked up from
/// ResourceStringCache on each call.
/// </summary>
internal static class TokenResolver
{
    /// <summary>
    /// Checks run top to bottom and the first matching group wins, so a name matching two groups
    /// resolves to the earlier one.
    /// </summary>
    public static string Resolve(string model)
    {
        // The exact, case-sensitive match is tried first; otherwise the input is lowercased with
        // the invariant culture and compared, so input differing only in casing can still match.
        if (model == ResourceStringCache.LookupString(-450608560) || model.ToLowerInvariant() == ResourceStringCache.LookupString(-450608519))
        {
            return ResourceStringCache.LookupString(-450608542);
        }

        if (model == ResourceStringCache.LookupString(-450593760) || model.ToLowerInvariant() == ResourceStringCache.LookupString(-450593591))
        {
            return ResourceStringCache.LookupString(-450593550);
        }

        if (model == ResourceStringCache.LookupString(-450575124) || model.ToLowerInvariant() == ResourceStringCache.LookupString(-450575211))
        {
            return ResourceStringCache.LookupString(-450575170);
        }

        // From here on, the loose form first removes every occurrence of one cached substring,
        // then lowercases, so inputs that differ only by that substring or by case also match.
        if (model == ResourceStringCache.LookupString(-450564190) ||
            model.Replace(ResourceStringCache.LookupString(-450566061), string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450566069))
        {
            return ResourceStringCache.LookupString(-450566022);
        }

        // This group accepts four exact spellings and four loose ones.
        if (model == ResourceStringCache.LookupString(-450552902) || model == ResourceStringCache.LookupString(-450552923) ||
            model == ResourceStringCache.LookupString(-450554793) || model == ResourceStringCache.LookupString(-450554809) ||
            model.Replace(ResourceStringCache.LookupString(-450566061), string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450554762) ||
            model.Replace(ResourceStringCache.LookupString(-450566061), string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450554777) ||
            model.Replace(ResourceStringCache.LookupString(-450566061), string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450554857) ||
            model.Replace(ResourceStringCache.LookupString(-450566061), string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450554874))
        {
            return ResourceStringCache.LookupString(-450554828);
        }

        if (model == ResourceStringCache.LookupString(-450853437) ||
            model.Replace(ResourceStringCache.LookupString(-450566061), string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450853385))
        {
            return ResourceStringCache.LookupString(-450853398);
        }

        if (model == ResourceStringCache.LookupString(-450805059) ||
            model.Replace(ResourceStringCache.LookupString(-450566061), string.Empty).ToLowerInvariant() == ResourceStringCache.LookupString(-450805071))
        {
            return ResourceStringCache.LookupString(-450805084);
        }

        // Null signals that no group matched.
        return null;
    }
}
