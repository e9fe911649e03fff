/*
 * Turns printer settings into names from the string resources: each CodePage value from 0 through
 * 6 and each right-angle rotation maps to one fixed resource.
 */
using Neodynamic.SDK.Printing;

internal sealed class LabelOptionNames
{
  internal static string GetCodePageName(CodePage codePage)
  {
    if (codePage == 0)
      return StringResources.GetString(1567751208);
    if (codePage == (CodePage) 1)
      return StringResources.GetString(1567751228);
    if (codePage == (CodePage) 2)
      return StringResources.GetString(1567751216);
    if (codePage == (CodePage) 3)
      return StringResources.GetString(1567751364);
    if (codePage == (CodePage) 4)
      return StringResources.GetString(1567751384);
    if (codePage == (CodePage) 5)
      return StringResources.GetString(1567751404);
    // Values outside 0 through 6 get their own fallback resource, not the one used for 0.
    return codePage == (CodePage) 6 ? StringResources.GetString(1567751392) : StringResources.GetString(1567751412);
  }

  internal static string GetRotationName(int rotation)
  {
    if (rotation == 0 || rotation == 360)
      return StringResources.GetString(1567749809);
    if (rotation == 90)
      return StringResources.GetString(1567751304);
    if (rotation == 180)
      return StringResources.GetString(1567751296);
    // 360 counts as 0, and any other angle, such as 45 or -90, yields an empty string.
    return rotation == 270 ? StringResources.GetString(1567751320) : string.Empty;
  }
}
