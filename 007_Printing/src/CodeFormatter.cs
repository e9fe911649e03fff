using System.Text.RegularExpressions;

internal sealed class CodeFormatter : AddOnCodeHelper {
  private static string validPattern = ResourceStrings2.GetString(1460742712);

  public override bool MatchesPattern(string value) {
    string x = value;
    return Regex.IsMatch(x, validPattern);
  }

  protected override void ProcessData() {
    char x = '\u00C8';
    // The encoded data prepends a fixed resource prefix to the code; the text shown is built from
    // the code alone.
    SetEncodedData(ResourceStrings2.GetString(1460742686) + GetCode());
    base.ProcessData();
    if (IsValid()) {
      string y = GetCode();
      string a = y.Replace(x.ToString(), string.Empty);
      formattedText = string.Format(ResourceStrings2.GetString(1460742710), ResourceStrings2.GetString(1460732683) + a.Substring(0, 5) + ResourceStrings2.GetString(1460785973),
          a.Substring(5));
      SetDisplayText(formattedText);
    }
  }
}
