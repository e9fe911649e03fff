/// <summary>
/// Emits a fixed bar pattern chosen by the FIM setting: fimPatterns holds one integer per FIM
/// value, whose binary digits become modules of module width, 1 a bar and 0 a space. Example: 5
/// gives "101"; Convert.ToString drops leading zeros, so every pattern starts with a bar.
/// </summary>
internal sealed class PatternEncoder : BarcodeSymbology {
    private static int[] fimPatterns;
    private Neodynamic.WebControls.BarcodeProfessional.FIM fim;
    public Neodynamic.WebControls.BarcodeProfessional.FIM GetFim() {
        return fim;
    }
    public void SetFim(Neodynamic.WebControls.BarcodeProfessional.FIM value) {
        fim = value;
    }
    private string GetFimPattern(Neodynamic.WebControls.BarcodeProfessional.FIM value) {
        return System.Convert.ToString(fimPatterns[(int)value], 2);
    }
    internal override void ResetBarCollection() {
        base.ResetBarCollection();
        string pattern = GetFimPattern(GetFim());
        for (int index = 0; index < pattern.Length; index++) {
            AddBar(pattern[index] == '1', GetModuleWidth());
        }
    }
}
