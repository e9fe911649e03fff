// Stand-in for the docking interface of a third-party WinForms control suite: the label app's
// DockAreaMenuStrip implements it.
namespace Infragistics.Win.UltraWinDock
{
    /// <summary>A control that takes part in docking; higher priority docks first.</summary>
    public interface IDockingArea
    {
        int PriorityLevel { get; }
    }
}
