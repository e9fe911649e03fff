/// <summary>
/// Contract for objects that can be put back to their starting state through Reset.
/// </summary>
internal interface IDisposableResource
{
	void Reset();
}
