/*
 * Base for keys whose identity is only their Name: hash and equality use Name alone, and IsValid
 * always returns false.
 */
using System;

internal abstract class ValueKey:SerializableItem
{
	protected ValueKey(string name, ReaderContext context) : base(name, context)
	{
	}

	public sealed override bool IsValid()
	{
		return false;
	}

	public override int GetHashCode()
	{
		int prime = 31;
		int result = 1;
		result = prime * result + (base.Name == null ? 0 : base.Name.GetHashCode());
		return result;
	}

	public override bool Equals(object e)
	{
		if (!(e is ValueKey))
		{
			return false;
		}
		// A null Name makes a key unequal even to itself.
		if (base.Name == null)
		{
			return false;
		}
		return base.Name.Equals(((ValueKey)e).Name);
	}
}
