/// <summary>
/// Configures a RotationDial for ruler use: on construction it hides the rotate handle, the handles
/// keyed EncodedSettingTwo through EncodedSettingNine and the labels, and sets a frame margin of -4
/// on every side.
/// </summary>
internal sealed class RulerDefaults : RotationDial
{
    public RulerDefaults()
    {
        SetRotateHandleVisible(false);

        SetHandleVisibility(PrefixChecks.EncodedSettingTwo, false);
        SetHandleVisibility(PrefixChecks.EncodedSettingThree, false);
        SetHandleVisibility(PrefixChecks.EncodedSettingFour, false);
        SetHandleVisibility(PrefixChecks.EncodedSettingFive, false);
        SetHandleVisibility(PrefixChecks.EncodedSettingSix, false);
        SetHandleVisibility(PrefixChecks.EncodedSettingSeven, false);
        SetHandleVisibility(PrefixChecks.EncodedSettingEight, false);
        SetHandleVisibility(PrefixChecks.EncodedSettingNine, false);

        SetLabelsVisible(false);

        SetFrameMargin(new System.Windows.Thickness(-4));
    }
}
