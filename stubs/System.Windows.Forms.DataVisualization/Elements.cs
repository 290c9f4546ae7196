// Stands in for the chart library's elements (System.Windows.Forms.DataVisualization.Charting): chart areas, axes,
// series and their points, rectangle annotations and the enums the client names. Chart.cs lays them out and draws them.
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, Line }
    public enum ChartDashStyle { Solid, Dot }
    public enum BorderSkinStyle { None, Emboss }
    public enum Docking { Right, Top }
    public enum LegendTableStyle { Wide }
    public enum ChartImageAlignmentStyle { TopLeft, Center }
    public enum ChartImageWrapMode { Scaled, Unscaled }

    /// <summary>A list of chart elements that tells its owner when it changes, so the chart redraws.</summary>
    public class ChartElementCollection<T> : Collection<T>
    {
        internal Action Changed;
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    public class ChartArea
    {
        public ChartArea() : this("") { }
        public ChartArea(string name) { Name = name; }

        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public Color BackColor { get; set; } = Color.Empty;
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisX2 { get; } = new Axis();
        /// <summary>The plot inside the area, in percent of the area; all zero means laid out automatically.</summary>
        public ElementPosition InnerPlotPosition { get; } = new ElementPosition();
    }

    public class ElementPosition
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    public class Axis
    {
        /// <summary>NaN means taken from the data.</summary>
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        /// <summary>Step between labels and grid lines; 0 means chosen from the range.</summary>
        public double Interval { get; set; }
        public string Title { get; set; } = "";
        public Color TitleForeColor { get; set; } = Color.Black;
        public Color LineColor { get; set; } = Color.Black;
        public int LabelAutoFitMaxFontSize { get; set; } = 8;
        public Grid MajorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public ChartElementCollection<CustomLabel> CustomLabels { get; } = new ChartElementCollection<CustomLabel>();
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; } = Color.LightGray;
    }

    public class TickMark
    {
        public Color LineColor { get; set; } = Color.Black;
    }

    public class LabelStyle
    {
        /// <summary>A composite format such as "{0}%", or a numeric format such as "0.0".</summary>
        public string Format { get; set; } = "";
        public Color ForeColor { get; set; } = Color.Black;

        internal string Text(double value) =>
            Format.Contains("{0") ? string.Format(Format, value) : value.ToString(Format);
    }

    /// <summary>Text shown on an axis in place of numbers, centred between FromPosition and ToPosition.</summary>
    public class CustomLabel
    {
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public string Text { get; set; } = "";
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class Series
    {
        public Series() : this("") { }
        public Series(string name)
        {
            Name = name;
            Points.Changed = () => Changed?.Invoke();
        }

        internal Action Changed;
        public string Name { get; set; }
        public SeriesChartType ChartType { get; set; }
        /// <summary>Property of each data-source item that gives a point's X value.</summary>
        public string XValueMember { get; set; } = "";
        /// <summary>Comma-separated properties of each data-source item that give a point's Y values.</summary>
        public string YValueMembers { get; set; } = "";
        public DataPointCollection Points { get; } = new DataPointCollection();
        public int BorderWidth { get; set; } = 1;
        public Color Color { get; set; } = Color.Empty;
        public ChartDashStyle BorderDashStyle { get; set; }
    }

    public class DataPoint
    {
        public DataPoint(double xValue, double yValue) { XValue = xValue; YValues = new[] { yValue }; }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        /// <summary>Empty means the series' colour.</summary>
        public Color Color { get; set; } = Color.Empty;
    }

    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        public DataPoint AddXY(double xValue, double yValue)
        {
            var point = new DataPoint(xValue, yValue);
            Add(point);
            return point;
        }
    }

    /// <summary>A filled rectangle drawn centred above its anchor point; Width and Height are percent of the chart's size.</summary>
    public class RectangleAnnotation
    {
        public DataPoint AnchorDataPoint { get; set; }
        public bool Visible { get; set; } = true;
        public double Width { get; set; }
        public double Height { get; set; }
        public Color BackColor { get; set; } = Color.Empty;
        public Color LineColor { get; set; } = Color.Black;
    }
}
