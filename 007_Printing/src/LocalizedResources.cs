/*
 * Maps a culture name and key to a localized string, using per-culture tables parsed from JSON.
 * The constructor turns the caller's JSON into tables keyed by culture name, and builds one more
 * table from the I18NResource JSON to serve as the last fallback. Transform tries the requested
 * culture, then the fallback culture, then that table, and finally returns the key itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Neodynamic.SDK.Printing;

internal sealed class LocalizedResources : IStringMapper
{
    private readonly Dictionary<string, Dictionary<string, string>> _cultureResources;
    private readonly Dictionary<string, string> _resources;

    public LocalizedResources( string json )
    {
        var parser = new JsonParser();

        _cultureResources = ParseCultureResourceDictionary( parser.Parse( json ) );

        var mp = ParseCultureResourceDictionary(
            parser.Parse( ResourceStrings2.GetString( 1460742315 ) + new I18NResource().ToJson()
            + ResourceStrings2.GetString( 1460742288 ) ) );

        // The dictionary indexer throws KeyNotFoundException if the parsed built-in JSON lacks
        // this culture entry.
        _resources = mp[ ResourceStrings2.GetString( 1461130195 ) ];
    }

    /// <summary>
    /// Input must be an object whose every value is an object, or FormatException is thrown.
    /// Culture names match ignoring case, but keys within a culture are case-sensitive.
    /// </summary>
    private static Dictionary<string, Dictionary<string, string>> ParseCultureResourceDictionary( object objIn )
    {
        KeyValuePair<string, object> kvp;

        if ( ! ( objIn is Dictionary<string, object> inDictionary ) )
            throw new FormatException( ResourceStrings2.GetString( 1461139028 ) );

        var objOut = new Dictionary<string, Dictionary<string, string>>( StringComparer.OrdinalIgnoreCase );

        foreach ( var item1 in inDictionary )
        {
            kvp = item1;

            if ( ! ( kvp.Value is Dictionary<string, object> outDictionary ) )
            {
                throw new FormatException( ResourceStrings2.GetString( 1461138953 )
                    + kvp.Key + ResourceStrings2.GetString( 1461138969 ) );
            }

            var resources = new Dictionary<string, string>();

            foreach ( var item2 in outDictionary )
            {
                // Null values are dropped, and others are converted with the invariant culture, so
                // 1.5 always becomes "1.5".
                if ( item2.Value != null )
                    resources[ item2.Key ] = Convert.ToString( item2.Value, CultureInfo.InvariantCulture );
            }

            objOut[ kvp.Key ] = resources;
        }

        return objOut;
    }

    public string Transform(string cultureName, string key, string fallbackCultureName)
    {
        if ( _cultureResources.TryGetValue( cultureName, out Dictionary<string, string> r )
            && r.TryGetValue( key, out string sValue ) )
        {
            return sValue;
        }

        if ( _cultureResources.TryGetValue( fallbackCultureName, out r )
            && r.TryGetValue( key, out sValue ) )
        {
            return sValue;
        }

        // Returning the key keeps a missing entry visible instead of blank.
        return _resources.TryGetValue( key, out sValue ) ? sValue : key;
    }
}
