/*
 * Replays a WPF Geometry into a StreamGeometryContext, figure by figure. AppendGeometry uses the
 * geometry directly if it is already a PathGeometry, otherwise converts it, and passes each figure
 * to AppendFigure. AppendFigure opens a new figure at the figure's start point, then issues one
 * matching context call per segment, carrying over the stroke and smooth-join flags.
 */
using System.Windows.Media;
using System.Windows;

internal static class PathGeometryExtensions
{
    public static void AppendGeometry( this StreamGeometryContext sgc, Geometry geometry )
    {
        // PathGeometry.CreateFromGeometry turns other geometry kinds into path figures, so shapes
        // such as rectangles or ellipses can be replayed the same way.
        foreach( PathFigure pathFigure 
            in (geometry as PathGeometry ?? PathGeometry.CreateFromGeometry( geometry )).Figures )
        {
            sgc.AppendFigure( pathFigure );
        }
    }

    public static void AppendFigure( this StreamGeometryContext sgc, PathFigure pathFigure )
    {
        // Each figure needs its own BeginFigure, so figures stay separate and keep their own fill
        // and closed flags.
        sgc.BeginFigure( pathFigure.StartPoint, pathFigure.IsFilled, pathFigure.IsClosed );

        // Only the seven listed segment types are copied. A segment of any other type matches no
        // branch and adds nothing. Each branch ends with continue, so a segment produces at most
        // one call.
        foreach( PathSegment segment in pathFigure.Segments )
        {
            LineSegment linSeg = segment as LineSegment;
            if( null != linSeg )
            {
                sgc.LineTo( linSeg.Point, linSeg.IsStroked, linSeg.IsSmoothJoin );
                continue;
            }

            BezierSegment bezSeg = segment as BezierSegment;
            if( null != bezSeg )
            {
                sgc.BezierTo( bezSeg.Point1, bezSeg.Point2, bezSeg.Point3, bezSeg.IsStroked, bezSeg.IsSmoothJoin );
                continue;
            }

            QuadraticBezierSegment quadBezSeg = segment as QuadraticBezierSegment;
            if( null != quadBezSeg )
            {
                sgc.QuadraticBezierTo( quadBezSeg.Point1, quadBezSeg.Point2, quadBezSeg.IsStroked, quadBezSeg.IsSmoothJoin );
                continue;
            }

            PolyLineSegment polylineSeg = segment as PolyLineSegment;
            if( null != polylineSeg )
            {
                sgc.PolyLineTo( polylineSeg.Points, polylineSeg.IsStroked, polylineSeg.IsSmoothJoin );
                continue;
            }

            PolyBezierSegment polyBezSeg = segment as PolyBezierSegment;
            if( null != polyBezSeg )
            {
                sgc.PolyBezierTo( polyBezSeg.Points, polyBezSeg.IsStroked, polyBezSeg.IsSmoothJoin );
                continue;
            }

            PolyQuadraticBezierSegment polyQuadBezSeg = segment as PolyQuadraticBezierSegment;
            if( null != polyQuadBezSeg )
            {
                sgc.PolyQuadraticBezierTo( polyQuadBezSeg.Points, polyQuadBezSeg.IsStroked, polyQuadBezSeg.IsSmoothJoin );
                continue;
            }

            ArcSegment arcSeg = segment as ArcSegment;
            if( null != arcSeg )
            {
                sgc.ArcTo( arcSeg.Point, arcSeg.Size, arcSeg.RotationAngle, arcSeg.IsLargeArc, arcSeg.SweepDirection, arcSeg.IsStroked, arcSeg.IsSmoothJoin );
                continue;
            }
        }
    }
}
