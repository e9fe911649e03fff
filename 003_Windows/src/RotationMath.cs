using System;
using System.Windows;

/// <summary>
/// Angle helpers for rotated design elements. Elements rotate about their centre, so the bounds
/// of a rotated rectangle keep the same centre and grow to enclose the turned corners.
/// </summary>
internal static class RotationMath
{
    /// <summary>
    /// Axis-aligned bounds of the rectangle turned by angleDegrees about its centre. Example: a
    /// 10 by 4 rectangle at (0, 0) turned 90 degrees gives 4 by 10 at (3, -3).
    /// </summary>
    internal static Rect GetRotatedBounds(Rect rect, double angleDegrees)
    {
        double radians = angleDegrees * Math.PI / 180d;
        double cos = Math.Abs(Math.Cos(radians));
        double sin = Math.Abs(Math.Sin(radians));
        double width = rect.Width * cos + rect.Height * sin;
        double height = rect.Width * sin + rect.Height * cos;
        double centerX = rect.X + rect.Width / 2d;
        double centerY = rect.Y + rect.Height / 2d;
        return new Rect(centerX - width / 2d, centerY - height / 2d, width, height);
    }

    internal static double RadiansToDegrees(double radians)
    {
        return radians * 180d / Math.PI;
    }
}
