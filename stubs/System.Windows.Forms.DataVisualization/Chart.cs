// Stand-in for the Chart control of System.Windows.Forms.DataVisualization, whose Mono build throws
// NotImplementedException. Only the members the configurator uses: each ChartArea is drawn in its
// own band, top to bottom, its series as lines within the axis Minimum/Maximum (log10 X where
// IsLogarithmic; cursor positions on such an axis are log10 of the value). A click moves the cursors
// where IsUserEnabled, dragging zooms where IsUserSelectionEnabled, ZoomReset undoes it, and
// SaveImage writes what is drawn.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public enum SeriesChartType { Point = 0, Line = 3 }

    public class ElementPosition
    {
        public bool Auto { get; set; } = true;
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    public class LabelStyle
    {
        public string Format { get; set; } = "";
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public double Interval { get; set; }
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
    }

    public class AxisScrollBar
    {
        public double Size { get; set; }
    }

    public class AxisScaleView
    {
        // Zoomed range in axis units (log10 units on a logarithmic axis); NaN when not zoomed.
        internal double ViewMinimum = double.NaN;
        internal double ViewMaximum = double.NaN;

        public bool IsZoomed
        {
            get { return !double.IsNaN(ViewMinimum); }
        }

        public void ZoomReset()
        {
            ViewMinimum = ViewMaximum = double.NaN;
        }
    }

    public class Axis
    {
        public bool IsLabelAutoFit { get; set; } = true;
        public bool IsLogarithmic { get; set; }
        public int LabelAutoFitMaxFontSize { get; set; }
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid { Enabled = false };
        public double Maximum { get; set; } = double.NaN;
        public double Minimum { get; set; } = double.NaN;
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
        public string Title { get; set; } = "";
        public AxisScaleView ScaleView { get; } = new AxisScaleView();

        internal double ToAxis(double value)
        {
            return IsLogarithmic ? Math.Log10(value) : value;
        }

        // The shown range in axis units: the zoom, else Minimum/Maximum, else the data's range.
        internal void Range(double[] data, out double low, out double high)
        {
            double[] finite = data.Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToArray();
            // With neither Minimum nor Maximum set, the stub uses the data's exact extent, while
            // the library rounds the automatic range out to whole label intervals.
            low = ScaleView.IsZoomed ? ScaleView.ViewMinimum : !double.IsNaN(Minimum) ? ToAxis(Minimum) : finite.Length > 0 ? finite.Min() : 0;
            high = ScaleView.IsZoomed ? ScaleView.ViewMaximum : !double.IsNaN(Maximum) ? ToAxis(Maximum) : finite.Length > 0 ? finite.Max() : 1;
            if (high <= low)
            {
                high = low + 1;
            }
        }
    }

    public class Cursor
    {
        public double Interval { get; set; } = 1;
        public double Position { get; set; } = double.NaN;
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
    }

    public class ChartArea
    {
        public string Name { get; set; } = "";
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Cursor CursorX { get; } = new Cursor();
        public Cursor CursorY { get; } = new Cursor();
        public ElementPosition InnerPlotPosition { get; } = new ElementPosition();
        public bool IsSameFontSizeForAllAxes { get; set; }
    }

    public class Legend
    {
        public bool Enabled { get; set; } = true;
        public string Name { get; set; } = "";
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint { XValue = xValue, YValues = new[] { yValue } });
            return Count - 1;
        }
    }

    public class Series
    {
        public string ChartArea { get; set; } = "";
        /// <summary>
        /// ChartType is never read, and every series is drawn as a 2-pixel line, Point included.
        /// The library defaults to Column and draws Point as markers.
        /// </summary>
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        /// <summary>
        /// Every series without its own Color draws SteelBlue here, while the library leaves Color
        /// empty and takes each series' colour from the chart's palette.
        /// </summary>
        public Color Color { get; set; } = Color.SteelBlue;
        public string Legend { get; set; } = "";
        public string Name { get; set; } = "";
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class Chart : Control, ISupportInitialize
    {
        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();
        public Collection<Series> Series { get; } = new Collection<Series>();
        /// <summary>
        /// Legends, and each series' Legend, are kept but never drawn, while the library draws each
        /// enabled legend with its series' names.
        /// </summary>
        public Collection<Legend> Legends { get; } = new Collection<Legend>();

        ChartArea selectionArea;
        Point selectionStart;
        Point selectionEnd;
        // Points, axes and cursors do not tell the chart when they change, so it redraws itself often.
        readonly Timer redraw = new Timer { Interval = 200 };

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            redraw.Tick += (sender, e) => Invalidate();
            redraw.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                redraw.Dispose();
            }
            base.Dispose(disposing);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void SaveImage(string imageFileName, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    Draw(g);
                }
                bitmap.Save(imageFileName, format);
            }
        }

        Rectangle PlotRectangle(int index)
        {
            int band = Height / Math.Max(ChartAreas.Count, 1);
            Rectangle area = new Rectangle(0, band * index, Width, band);
            ElementPosition p = ChartAreas[index].InnerPlotPosition;
            if (p.Auto)
            {
                // Auto uses fixed pixel margins here, while the library sizes the inner plot to
                // fit the axis labels and titles.
                return new Rectangle(area.X + 60, area.Y + 10, area.Width - 70, area.Height - 50);
            }
            return new Rectangle(area.X + (int)(area.Width * p.X / 100), area.Y + (int)(area.Height * p.Y / 100),
                (int)(area.Width * p.Width / 100), (int)(area.Height * p.Height / 100));
        }

        Series[] SeriesOf(ChartArea area)
        {
            return Series.Where(s => s.ChartArea == area.Name || (s.ChartArea == "" && area == ChartAreas[0])).ToArray();
        }

        // The X and Y ranges of an area in axis units.
        void Ranges(ChartArea area, out double x0, out double x1, out double y0, out double y1)
        {
            DataPoint[] points = SeriesOf(area).SelectMany(s => s.Points).ToArray();
            area.AxisX.Range(points.Select(p => area.AxisX.ToAxis(p.XValue)).ToArray(), out x0, out x1);
            area.AxisY.Range(points.Select(p => area.AxisY.ToAxis(p.YValues[0])).ToArray(), out y0, out y1);
        }

        void Draw(Graphics g)
        {
            g.Clear(BackColor);
            for (int a = 0; a < ChartAreas.Count; a++)
            {
                ChartArea area = ChartAreas[a];
                Rectangle plot = PlotRectangle(a);
                if (plot.Width <= 0 || plot.Height <= 0)
                {
                    continue;
                }
                double x0, x1, y0, y1;
                Ranges(area, out x0, out x1, out y0, out y1);
                Func<double, float> px = v => (float)(plot.Left + (v - x0) / (x1 - x0) * plot.Width);
                Func<double, float> py = v => (float)(plot.Bottom - (v - y0) / (y1 - y0) * plot.Height);
                using (Pen grid = new Pen(Color.LightGray) { DashStyle = DashStyle.Dot })
                {
                    // MajorGrid and MinorGrid are ignored: six dotted light grey lines along each
                    // axis are drawn every time. The library draws grids by their Enabled,
                    // Interval and LineDashStyle.
                    for (int i = 0; i <= 5; i++)
                    {
                        double xv = x0 + (x1 - x0) * i / 5, yv = y0 + (y1 - y0) * i / 5;
                        g.DrawLine(grid, px(xv), plot.Top, px(xv), plot.Bottom);
                        g.DrawLine(grid, plot.Left, py(yv), plot.Right, py(yv));
                        string xl = (area.AxisX.IsLogarithmic ? Math.Pow(10, xv) : xv).ToString(area.AxisX.LabelStyle.Format);
                        g.DrawString(xl, Font, Brushes.Black, px(xv) - 10, plot.Bottom + 2);
                        g.DrawString(yv.ToString(area.AxisY.LabelStyle.Format), Font, Brushes.Black, plot.Left - 45, py(yv) - 6);
                    }
                }
                g.DrawRectangle(Pens.Black, plot);
                g.DrawString(area.AxisX.Title, Font, Brushes.Black, plot.Left + plot.Width / 2 - 40, plot.Bottom + 16);
                g.DrawString(area.AxisY.Title, Font, Brushes.Black, plot.Left, plot.Top - 2);
                GraphicsState clip = g.Save();
                g.SetClip(plot);
                foreach (Series s in SeriesOf(area))
                {
                    PointF[] line = s.Points.Select(p => new PointF(px(area.AxisX.ToAxis(p.XValue)), py(area.AxisY.ToAxis(p.YValues[0]))))
                        .Where(p => !float.IsNaN(p.X) && !float.IsNaN(p.Y) && !float.IsInfinity(p.X) && !float.IsInfinity(p.Y)).ToArray();
                    if (line.Length > 1)
                    {
                        using (Pen pen = new Pen(s.Color, 2))
                        {
                            g.DrawLines(pen, line);
                        }
                    }
                }
                if (!double.IsNaN(area.CursorX.Position))
                {
                    g.DrawLine(Pens.Red, px(area.CursorX.Position), plot.Top, px(area.CursorX.Position), plot.Bottom);
                }
                if (!double.IsNaN(area.CursorY.Position))
                {
                    g.DrawLine(Pens.Red, plot.Left, py(area.CursorY.Position), plot.Right, py(area.CursorY.Position));
                }
                g.Restore(clip);
                if (selectionArea == area)
                {
                    g.DrawRectangle(Pens.Gray, Selection(a));
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics);
            base.OnPaint(e);
        }

        int AreaAt(Point p)
        {
            for (int a = 0; a < ChartAreas.Count; a++)
            {
                if (PlotRectangle(a).Contains(p))
                {
                    return a;
                }
            }
            return -1;
        }

        // The drag rectangle, widened to the whole plot along an axis whose selection is off.
        Rectangle Selection(int a)
        {
            Rectangle plot = PlotRectangle(a);
            ChartArea area = ChartAreas[a];
            int left = Math.Min(selectionStart.X, selectionEnd.X), right = Math.Max(selectionStart.X, selectionEnd.X);
            int top = Math.Min(selectionStart.Y, selectionEnd.Y), bottom = Math.Max(selectionStart.Y, selectionEnd.Y);
            if (!area.CursorX.IsUserSelectionEnabled)
            {
                left = plot.Left;
                right = plot.Right;
            }
            if (!area.CursorY.IsUserSelectionEnabled)
            {
                top = plot.Top;
                bottom = plot.Bottom;
            }
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        void ValueAt(int a, Point p, out double x, out double y)
        {
            Rectangle plot = PlotRectangle(a);
            double x0, x1, y0, y1;
            Ranges(ChartAreas[a], out x0, out x1, out y0, out y1);
            x = x0 + (p.X - plot.Left) * (x1 - x0) / plot.Width;
            y = y0 + (plot.Bottom - p.Y) * (y1 - y0) / plot.Height;
        }

        static double Snap(double value, double interval)
        {
            return interval > 0 ? Math.Round(value / interval) * interval : value;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            int a = AreaAt(e.Location);
            if (a >= 0)
            {
                ChartArea area = ChartAreas[a];
                double x, y;
                ValueAt(a, e.Location, out x, out y);
                if (area.CursorX.IsUserEnabled)
                {
                    area.CursorX.Position = Snap(x, area.CursorX.Interval);
                }
                if (area.CursorY.IsUserEnabled)
                {
                    area.CursorY.Position = Snap(y, area.CursorY.Interval);
                }
                if (area.CursorX.IsUserSelectionEnabled || area.CursorY.IsUserSelectionEnabled)
                {
                    selectionArea = area;
                    selectionStart = selectionEnd = e.Location;
                }
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (selectionArea != null)
            {
                selectionEnd = e.Location;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (selectionArea != null)
            {
                int a = ChartAreas.IndexOf(selectionArea);
                selectionEnd = e.Location;
                Rectangle r = Selection(a);
                if (Math.Abs(selectionEnd.X - selectionStart.X) > 3 || Math.Abs(selectionEnd.Y - selectionStart.Y) > 3)
                {
                    double xa, ya, xb, yb;
                    ValueAt(a, new Point(r.Left, r.Bottom), out xa, out ya);
                    ValueAt(a, new Point(r.Right, r.Top), out xb, out yb);
                    if (selectionArea.CursorX.IsUserSelectionEnabled)
                    {
                        selectionArea.AxisX.ScaleView.ViewMinimum = xa;
                        selectionArea.AxisX.ScaleView.ViewMaximum = xb;
                    }
                    if (selectionArea.CursorY.IsUserSelectionEnabled)
                    {
                        selectionArea.AxisY.ScaleView.ViewMinimum = ya;
                        selectionArea.AxisY.ScaleView.ViewMaximum = yb;
                    }
                }
                selectionArea = null;
                Invalidate();
            }
            base.OnMouseUp(e);
        }
    }
}
