/// <summary>
/// A Code39Encoder variant with '$' as both start and stop character, set up hidden and without a
/// label.
/// </summary>
internal sealed class DollarDelimitedBarcode : Code39Encoder
{
	protected override char StartCharacter()
	{
		return '$';
	}

	protected override char StopCharacter()
	{
		return '$';
	}

	internal override void InitializeLayout()
	{
		SetShowLabel(false);
		SetVisible(false);
		SetUsingElementTable(true);
		base.InitializeLayout();
	}
}
