/// <summary>
/// Contracts for getting a print target, checking or resetting its state, and refreshing.
/// </summary>
internal interface IPrintTargetProvider
{
    IPrintTarget GetTarget();
}

internal interface IRefreshable
{
    void Refresh();
}

internal interface IPrintTarget
{
    bool IsReady();
    object GetStatus();
    void Reset();
}
