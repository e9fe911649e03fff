/*
 * Maps a CodePage value to a display label from the string resources, with one fixed resource for
 * each value from 0 through 6.
 */
using Neodynamic.SDK.Printing;

internal sealed class CodePageNames
{
  internal static string GetCodePageLabel(CodePage codePage)
  {
    if (codePage == (CodePage) 0)
      return StringResources.GetString(1567748535);
    if (codePage == (CodePage) 1)
      return StringResources.GetString(1567748168);
    if (codePage == (CodePage) 2)
      return StringResources.GetString(1567748185);
    if (codePage == (CodePage) 3)
      return StringResources.GetString(1567748202);
    if (codePage == (CodePage) 4)
      return StringResources.GetString(1567748219);
    if (codePage == (CodePage) 5)
      return StringResources.GetString(1567748108);
    // Any value outside 0 through 6 falls back to the same label as value 0.
    return codePage == (CodePage) 6 ? StringResources.GetString(1567748125) : StringResources.GetString(1567748535);
  }
}
