/*
 * Builds closed GraphicsPath outlines of a rectangle with trimmed corners. The one-argument Create
 * traces twelve points that cut each corner pixel off, giving a one-pixel bevel. The overload
 * joins four straight edges with four quarter arcs whose bounding squares are 2*CornerRadius wide,
 * running clockwise from the top edge.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FormBuilder
{
    abstract class RoundedFrame
    {
        public static GraphicsPath Create(Rectangle frame)
        {
            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            // For frame (0,0,10,10) the path runs (1,0) to (9,0), steps to (9,1) and (10,1), goes
            // down to (10,9), and so on round the frame, so every corner point itself is skipped.
            Point[] pts = new Point[]
            {
                new Point(frame.X+1,frame.Y),
                new Point(frame.Right-1,frame.Y),
                new Point(frame.Right-1,frame.Y+1),
                new Point(frame.Right,frame.Y+1),
                new Point(frame.Right,frame.Bottom-1),
                new Point(frame.Right-1,frame.Bottom-1),
                new Point(frame.Right-1,frame.Bottom),
                new Point(frame.X+1,frame.Bottom),
                new Point(frame.X+1,frame.Bottom-1),
                new Point(frame.X,frame.Bottom-1),
                new Point(frame.X,frame.Y+1),
                new Point(frame.X+1,frame.Y+1)
            };
            path.AddLines(pts);
            path.CloseFigure();
            return path;
        }
        public static GraphicsPath Create(Rectangle frame,int CornerRadius)
        {
            int left = frame.X;
            int top = frame.Y;
            int width = frame.Width;
            int height = frame.Height;
            GraphicsPath roundedRect = new GraphicsPath();
            
            roundedRect.StartFigure();
            roundedRect.AddLine(left+CornerRadius, top, left + width-CornerRadius*2, top);
            // GDI+ angles run clockwise from the positive x axis, so a start of 270 with a sweep
            // of 90 covers the top-right quarter, then 0 the bottom right, 90 the bottom left and
            // 180 the top left. E.g. for frame (0,0,100,50) and radius 5, this arc sits in the
            // 10x10 square at (90,0).
            roundedRect.AddArc(left + width-CornerRadius*2, top, CornerRadius*2, CornerRadius*2, 270, 90);
            roundedRect.AddLine(left+width, top + CornerRadius, left + width, top + height - CornerRadius*2);
            roundedRect.AddArc(left + width - CornerRadius*2, top + height - CornerRadius*2, CornerRadius*2, CornerRadius*2, 0, 90);
            roundedRect.AddLine(left + width - CornerRadius*2, top + height, left + CornerRadius, top + height);
            roundedRect.AddArc(left, top + height - CornerRadius*2, CornerRadius*2, CornerRadius*2, 90, 90);
            roundedRect.AddLine(left, top + height - CornerRadius*2, left, top + CornerRadius);
            roundedRect.AddArc(left, top, CornerRadius*2, CornerRadius*2, 180, 90);
            roundedRect.CloseFigure();
            return roundedRect;
        }
    }
}
