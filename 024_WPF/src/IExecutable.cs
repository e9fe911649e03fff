/// <summary>
/// Contract for an object that performs a single action through Execute.
/// </summary>
internal interface IExecutable
{
    void Execute();
}
