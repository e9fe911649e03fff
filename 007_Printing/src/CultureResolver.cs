/*
 * Holds a string mapper with a language and a region, and formats a value by passing both,
 * lowercased, around it to the mapper's Transform. A blank language or region is replaced by one
 * fixed resource string before the call. Both default to "en" and can be changed at any time;
 * GetDisplayName returns the region.
 */
using System;

internal sealed class CultureResolver : INameResolver
{
    private readonly IStringMapper mapper;
    private string language;
    private string region;

    public CultureResolver(IStringMapper mapper, string language = "en", string region = "en")
    {
        this.mapper = mapper;
        SetRegion(region);
        SetLanguage(language);
    }

    public IStringMapper GetFormatter()
    {
        return mapper;
    }

    public string GetLanguage()
    {
        return language;
    }

    public void SetLanguage(string value)
    {
        language = value;
    }

    public string GetDisplayName()
    {
        return region;
    }

    public void SetRegion(string value)
    {
        region = value;
    }

    public string Format(string value)
    {
        return GetFormatter().Transform(GetLanguageKey(), value, GetRegionKey());
    }

    private string GetLanguageKey()
    {
        if (string.IsNullOrWhiteSpace(GetLanguage()))
            return ResourceStrings2.GetString(1461130195);

        return GetLanguage().ToLower();
    }

    private string GetRegionKey()
    {
        if (string.IsNullOrWhiteSpace(GetDisplayName()))
            return ResourceStrings2.GetString(1461130195);

        return GetDisplayName().ToLower();
    }
}
