internal sealed partial class Invocation
{
    /// <summary>
    /// Holds one segment's kind and the argument array, stored by reference as passed.
    /// </summary>
    private Invocation.CommandType commandType;
    private object[] arguments;
    public Invocation(Invocation.CommandType type, object[] args)
    {
        this.commandType = type;
        this.arguments = args;
    }
    /// <summary>
    /// Target and type are the same value, so SetTarget changes the segment kind.
    /// </summary>
    internal Invocation.CommandType GetTarget() { return this.commandType; }
    internal void SetTarget(Invocation.CommandType type) { this.commandType = type; }
    internal object[] GetArguments() { return this.arguments; }
    internal void SetArguments(object[] args) { this.arguments = args; }
}

internal sealed partial class Invocation
{
    /// <summary>Kind of a glyph segment: a straight line or an arc (as part 019's ArgumentInfo).</summary>
    internal enum CommandType
    {
        Line,
        Arc
    }
}
