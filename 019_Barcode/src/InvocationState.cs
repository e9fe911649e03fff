internal sealed partial class InvocationState
{
	/// <summary>
	/// Pairs a Handler with its argument array; the array is held by reference, so the caller's
	/// later changes show through.
	/// </summary>
	private Handler target;
	private object[] arguments;

	public InvocationState (Handler target, object[] arguments)
	{
		this.target = target;
		this.arguments = arguments;
	}

	internal Handler GetTarget ()
	{
		return target;
	}

	internal void SetTarget (Handler value)
	{
		target = value;
	}

	internal object[] GetArguments ()
	{
		return arguments;
	}

	internal void SetArguments (object[] value)
	{
		arguments = value;
	}
}
