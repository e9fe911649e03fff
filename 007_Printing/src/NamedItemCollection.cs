/// <summary>
/// Collection of TextPlacement items whose string indexer, exposed as ItemByName, returns the first
/// item with exactly that Text, or null.
/// </summary>
internal sealed class NamedItemCollection : System.Collections.ObjectModel.Collection<TextPlacement>
{
	[System.Runtime.CompilerServices.IndexerName("ItemByName")]
	public TextPlacement this[string name] 
	{ get 
		{
			TextPlacement result = null;
			for (int i = Count, j = 0; j < i; j++)
			{
				result = base[j];
				if (result.Text == name)
				{
					return result;
				}
			}
			return null;
		} 
	}
}
