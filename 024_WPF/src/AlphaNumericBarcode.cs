using System;
using System.Collections;

internal sealed class AlphaNumericBarcode : BarcodeSymbology{
	/// <summary>
	/// Keyed by char, covering '0'–'9' and 'A'–'Z'; each value is a string whose characters
	/// EncodeData passes one at a time to AddCodeChar.
	/// </summary>
	private System.Collections.Hashtable encodingTable;

	/// <summary>
	/// When true, EncodeData wraps the encoded data in 'A' and 'F' code characters.
	/// </summary>
	private bool guardsEnabled;

	/// <summary>
	/// Guards default to on, and the table is filled here because EncodeData reads it without
	/// checking.
	/// </summary>
	public AlphaNumericBarcode() { guardsEnabled = true; BuildEncodingTable(); }
	private static string validPattern = StringTable.GetCachedString(-809502121);
	public bool GetGuardsEnabled() { return guardsEnabled; }
	public void SetGuardsEnabled(bool value) { guardsEnabled = value; }
	/// <summary>
	/// Validation runs first: empty or null text throws code 10000 and a pattern mismatch throws
	/// 11000. Only valid text reaches the base reset and EncodeData.
	/// </summary>
	internal override void ResetElements() { if (GetText() == null || GetText().Length == 0){ throw new Neodynamic.WPF.BarcodeException(10000); }if (!BarcodeSymbology.MatchesPattern(GetText(), validPattern)){ throw new Neodynamic.WPF.BarcodeException(11000); }base.ResetElements(); EncodeData(); }
	
/// <summary>
/// Each counted character's index in the lookup string gives a row (index / 6) and a column (index
/// - row * 6). Positions 0–4 weigh position + 1 and positions of 5 or more weigh 0. Row and column
/// weights are summed, reduced mod 6, and a zero becomes 6. The result is (row - 1) * 6 + column -
/// 1, mapped to '0'–'9' for values below 10 and to 'A' onward from 10. For example, sums of 2 and 3
/// give 6 + 2 = 8, so '8'; sums of 6 and 6 give 35, and 35 + 55 = 90, so 'Z'. Characters that are
/// neither digits nor uppercase are skipped.
/// </summary>
public char ComputeCheckCharacter() { if (GetText() != null && GetText().Length > 0)
{ int position = 0; int weight = 0; int rowSum = 0; int columnSum = 0; char check; for (int i = 0; i < GetText().Length; i ++){ if (Utilities.IsUpper(GetText()[i])|| Utilities.IsDigit(GetText()[i])){ position = StringTable.GetCachedString(-809529610).IndexOf(GetText()[i])/6; if (position >= 5){ weight = 0; }else{ weight = position + 1; }rowSum += weight; position = StringTable.GetCachedString(-809529610).IndexOf(GetText()[i])- position * 6; if (position >= 5){ weight = 0; }else{ weight = position + 1; }columnSum += weight; } }rowSum %= 6; if (rowSum == 0){ rowSum = 6; }columnSum %= 6; if (columnSum == 0){ columnSum = 6; }weight = (rowSum - 1)* 6 + columnSum - 1; if (weight < 10){ check = (char)(weight + 48); }else{ check = (char)(weight + 55); }return check; }throw new Neodynamic.WPF.BarcodeException(10000); }
	
/// <summary>
/// The opening guard must be added before any data so the bar sequence starts with it.
/// </summary>
protected void EncodeData() { if (GetGuardsEnabled()){AddCodeChar('A'); }
// The check character is appended only when GetInverted() is true and is stored with SetTag. Any
// failure while doing so becomes exception 13000. The caption is set only when GetRightAligned()
// is true, and the tag is appended to it only if GetShowGuards() is also true.
int i; string bars = string.Empty; for (i = 0; i < GetText().Length; i ++){ if (Utilities.IsDigit(GetText()[i])|| Utilities.IsUpper(GetText()[i])){ bars = (string)encodingTable[GetText()[i]];for (int j = 0; j < bars.Length; j ++){AddCodeChar(bars[j]); } } }if (GetInverted()){try{int k;char checkChar = ComputeCheckCharacter(); string checkBars = (string)encodingTable[checkChar]; for (k = 0; k < bars.Length; k ++){ AddCodeChar(checkBars[k]); }SetTag(checkChar); }catch{throw new Neodynamic.WPF.BarcodeException(13000); } }if (GetGuardsEnabled()){AddCodeChar('F'); }if (GetRightAligned()){if (GetInverted() && GetShowGuards()){SetCaption(GetText()+ GetTag()); }else{SetCaption(GetText()); } } }
	
/// <summary>
/// Called once from the constructor; Hashtable.Add would throw on a duplicate key if this ran again
/// on the same table.
/// </summary>
private void BuildEncodingTable() { encodingTable = new System.Collections.Hashtable(); encodingTable.Add('0', StringTable.GetCachedString(-809515399)); encodingTable.Add('1', StringTable.GetCachedString(-809515450)); encodingTable.Add('2', StringTable.GetCachedString(-809515437)); encodingTable.Add('3', StringTable.GetCachedString(-809515432)); encodingTable.Add('4', StringTable.GetCachedString(-809515483)); encodingTable.Add('5', StringTable.GetCachedString(-809515470)); encodingTable.Add('6', StringTable.GetCachedString(-809515457)); encodingTable.Add('7', StringTable.GetCachedString(-809515516)); encodingTable.Add('8', StringTable.GetCachedString(-809515503)); encodingTable.Add('9', StringTable.GetCachedString(-809515490)); encodingTable.Add('A', StringTable.GetCachedString(-809515285)); encodingTable.Add('B', StringTable.GetCachedString(-809515280)); encodingTable.Add('C', StringTable.GetCachedString(-809515267)); encodingTable.Add('D', StringTable.GetCachedString(-809515318)); encodingTable.Add('E', StringTable.GetCachedString(-809515305)); encodingTable.Add('F', StringTable.GetCachedString(-809515300)); encodingTable.Add('G', StringTable.GetCachedString(-809515351)); encodingTable.Add('H', StringTable.GetCachedString(-809515338)); encodingTable.Add('I', StringTable.GetCachedString(-809515389)); encodingTable.Add('J', StringTable.GetCachedString(-809515384)); encodingTable.Add('K', StringTable.GetCachedString(-809515371)); encodingTable.Add('L', StringTable.GetCachedString(-809515678)); encodingTable.Add('M', StringTable.GetCachedString(-809515665)); encodingTable.Add('N', StringTable.GetCachedString(-809515660)); encodingTable.Add('O', StringTable.GetCachedString(-809515711)); encodingTable.Add('P', StringTable.GetCachedString(-809515698)); encodingTable.Add('Q', StringTable.GetCachedString(-809515685)); encodingTable.Add('R', StringTable.GetCachedString(-809515744)); encodingTable.Add('S', StringTable.GetCachedString(-809515731)); encodingTable.Add('T', StringTable.GetCachedString(-809515718)); encodingTable.Add('U', StringTable.GetCachedString(-809515769)); encodingTable.Add('V', StringTable.GetCachedString(-809515764)); encodingTable.Add('W', StringTable.GetCachedString(-809515751)); encodingTable.Add('X', StringTable.GetCachedString(-809515546)); encodingTable.Add('Y', StringTable.GetCachedString(-809515533)); encodingTable.Add('Z', StringTable.GetCachedString(-809515528)); }}
