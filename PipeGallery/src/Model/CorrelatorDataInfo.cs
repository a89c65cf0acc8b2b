/*
 * Models for drawing correlator charts on WPF canvases. CoordinatesInfoType draws the axes, tick
 * marks and labels, and maps X values to pixels. The ChartBase subclasses draw the data on top of
 * that. A caller must run DrawCoordinates first, because it records the plot width that
 * GetXPosition later divides by; it then gives each chart a canvas, the Y range and the same
 * coordinates object. ColumnGroupInfo passes each ColumnInfo its X pixel and the shared scale, and
 * each column keeps one rectangle Path that it moves between canvases. CurveGroupInfo keeps one
 * PointCollection bound to a Polyline. The refresh methods rebuild point data from fields saved by
 * the last draw call, so they must come after a draw.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using PipeGallery.Manage;

namespace PipeGallery.Model
{
    /// <summary>
    /// Base for chartable data. It holds the shared display settings and virtual hooks whose
    /// defaults report a range of 0 to 0, no timestamps, and draw nothing.
    /// </summary>
    [Serializable]
    public class ChartBase : INotifyPropertyChanged
    {
        /// <summary>
        /// ID
        /// </summary>
        private String _id = string.Empty;
        public string ID
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }
        /// <summary>
        /// 名称
        /// </summary>
        private String _name = string.Empty;
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }
        /// <summary>
        /// 数据所属引用控件
        /// </summary>
        private ControlType _dataControl;
        public ControlType DataControl
        {
            get
            {
                return _dataControl;
            }

            set
            {
                _dataControl = value;
            }
        }
        /// <summary>
        /// Chart显示类型
        /// </summary>
        private ChartType _chartType;
        public ChartType ChartType
        {
            get
            {
                return _chartType;
            }

            set
            {
                _chartType = value;
            }
        }
        /// <summary>
        /// 图形颜色
        /// </summary>
        private string _color = "#319724";
        /// <summary>
        /// Every place that makes a brush from this string parses it with ColorConverter, so it
        /// must be a form that converter accepts, such as the default hex value.
        /// </summary>
        public string Color
        {
            get
            {
                return _color;
            }

            set
            {
                _color = value;
            }
        }
        /// <summary>
        /// Set by DrawGeometricFigure in the subclasses; its GetXPosition turns data X values into
        /// canvas pixels.
        /// </summary>
        private CoordinatesInfoType _coordinates;
        public CoordinatesInfoType Coordinates
        {
            get
            {
                return _coordinates;
            }

            set
            {
                _coordinates = value;
            }
        }
        /// <summary>
        /// 当Bind对象的属性更改时引发的事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// No property setter in this file calls this, so bindings only hear about a change when a
        /// caller raises it by name.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// The group classes below override these two range methods, and they return
        /// double.MinValue or double.MaxValue, not 0, when they hold no data.
        /// </summary>
        public virtual double GetMaxValue()
        {
            return 0;
        }
        public virtual double GetMinValue()
        {
            return 0;
        }
        public virtual List<DateTime> GetDateTimeList()
        {
            return new List<DateTime>();
        }
        public virtual void DrawGeometricFigure(Canvas canvas, double maxy, double miny, CoordinatesInfoType coordinates)
        {
            
        }
        public virtual void RefreshGeometricFigure()
        {

        }
    }

    /// <summary>
    /// 柱状图组
    /// </summary>
    [Serializable]
    public class ColumnGroupInfo : ChartBase
    {
        /// <summary>
        /// Each entry is drawn as one narrow column, using this group's Color and Y scale.
        /// </summary>
        private List<ColumnInfo> _columnListInfo = new List<ColumnInfo>();
        /// <summary>
        /// 坐标点集合
        /// </summary>
        public List<ColumnInfo> ColumnListInfo
        {
            get { return _columnListInfo; }
            set { _columnListInfo = value; }
        }
        /// <summary>
        /// The canvas and Y range are saved by DrawGeometricFigure so that RefreshGeometricFigure
        /// can redraw without arguments.
        /// </summary>
        private Canvas _canvas;

        private double _maxy;

        private double _miny;

        public override void DrawGeometricFigure(Canvas canvas, double maxy, double miny, CoordinatesInfoType coordinates)
        {
            _canvas = canvas;
            _maxy = maxy;
            _miny = miny;
            this.Coordinates = coordinates;
            RefreshGeometricFigure();
        }

        /// <summary>
        /// Redraws every column from the saved canvas and scale. The canvas is cleared first, so
        /// any other children on it are removed, and each ColumnInfo re-adds its own Path.
        /// </summary>
        public override void RefreshGeometricFigure()
        {
            _canvas.Children.Clear();
            // The canvas is hidden while columns are added. The background thread only queues a
            // Normal-priority dispatcher call that shows it again, and that call can only run
            // after this UI-thread method returns, so the rebuild is never seen half done.
            _canvas.Visibility = Visibility.Hidden;
            new System.Threading.Thread(() =>
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _canvas.Visibility = Visibility.Visible;

                }), System.Windows.Threading.DispatcherPriority.Normal);
            })
            {
                IsBackground = true
            }.Start();
            double xs = 0;
            var xw = _canvas.ActualWidth;
            var yh = _canvas.ActualHeight;
            var ys = _canvas.ActualHeight;
            var pXStart = new Point(xs, ys);
            for (int i = 0; i < _columnListInfo.Count; i++)
            {
                // The X pixel comes from the coordinates' value-to-pixel map. The 3 passed as the
                // band width gives a column one pixel wide (see RefreshPointCollection).
                double x = Coordinates.GetXPosition(_columnListInfo[i].XValue);
                _columnListInfo[i].DrawColumn(this, _canvas, x, 3, yh, _maxy, _miny);
            }

        }

        /// <summary>
        /// Takes the largest of all StartValue and EndValue values, since a column may run in
        /// either direction. Example: columns (2,5) and (7,1) give 7. A null or empty list yields
        /// double.MinValue.
        /// </summary>
        public override double GetMaxValue()
        {
            double maxValue = double.MinValue;
            if (_columnListInfo != null && _columnListInfo.Count > 0)
            {
                double maxValueTemp = _columnListInfo.Max(o => o.StartValue);
                if (maxValue < maxValueTemp)
                {
                    maxValue = maxValueTemp;
                }
                maxValueTemp = _columnListInfo.Max(o => o.EndValue);
                if (maxValue < maxValueTemp)
                {
                    maxValue = maxValueTemp;
                }
            }
            return maxValue;
        }
        /// <summary>
        /// Takes the smallest of all start and end values: the same two columns give 1, and a null
        /// or empty list yields double.MaxValue.
        /// </summary>
        public override double GetMinValue()
        {
            double minValue = double.MaxValue;
            if (_columnListInfo != null && _columnListInfo.Count > 0)
            {
                double maxValueTemp = _columnListInfo.Min(o => o.StartValue);
                if (minValue > maxValueTemp)
                {
                    minValue = maxValueTemp;
                }
                maxValueTemp = _columnListInfo.Min(o => o.EndValue);
                if (minValue > maxValueTemp)
                {
                    minValue = maxValueTemp;
                }
            }
            return minValue;
        }

    }
    /// <summary>
    /// 柱状图信息
    /// </summary>
    public class ColumnInfo : ChartBase
    {
        /// <summary>
        /// XValue
        /// </summary>
        private double _xValue;
        /// <summary>
        /// A data-space X value, turned into pixels by CoordinatesInfoType.GetXPosition when the
        /// group draws.
        /// </summary>
        public double XValue
        {
            get
            {
                return _xValue;
            }

            set
            {
                _xValue = value;
            }
        }
        /// <summary>
        /// 开始值
        /// </summary>
        private double _startValue;
        /// <summary>
        /// StartValue and EndValue bound the column vertically in data units, and either one may be
        /// the larger.
        /// </summary>
        public double StartValue
        {
            get
            {
                return _startValue;
            }

            set
            {
                _startValue = value;
            }
        }
        /// <summary>
        /// 结束值
        /// </summary>
        private double _endValue;
        public double EndValue
        {
            get
            {
                return _endValue;
            }

            set
            {
                _endValue = value;
            }
        }
        /// <summary>
        /// One figure is reused for the column's whole life. RefreshPointCollection rewrites its
        /// segments in place, so the Path redraws without being rebuilt.
        /// </summary>
        PathFigure _columnPathFigure = new PathFigure();
        private Path _columnPath;

        /// <summary>
        /// The fields below hold the last DrawColumn arguments, kept so the refresh methods can run
        /// again later.
        /// </summary>
        private ColumnGroupInfo _columnGroupInfo;

        private double _xStart;

        private double _xMark;

        private double _yh;

        private double _maxy;

        private double _miny;

        /// <summary>
        /// Puts this column's Path on the given canvas, then redraws its color and outline. The
        /// Path is created once and reused on later calls.
        /// </summary>
        internal void DrawColumn(ColumnGroupInfo columnGroupInfo, Canvas canvas, double xStart, double xMark, double yh, double maxy, double miny)
        {
            _columnGroupInfo = columnGroupInfo;
            _xStart = xStart;
            _xMark = xMark;
            _yh = yh;
            _maxy = maxy;
            _miny = miny;
            PathGeometry columnLinearGradientPathGeometry = new PathGeometry();
            columnLinearGradientPathGeometry.Figures.Add(_columnPathFigure);
            if (_columnPath == null)
            {
                _columnPath = new Path();
                _columnPath.StrokeThickness = 1;
            }
            // A WPF element can have only one parent, so the Path is removed from any canvas it
            // already sits on before it is added to this one.
            if (_columnPath.Parent != null)
            {
                var columnPathParent = _columnPath.Parent as Canvas;
                if (columnPathParent != null)
                {
                    columnPathParent.Children.Remove(_columnPath);
                }
            }
            canvas.Children.Add(_columnPath);
            _columnPath.Data = columnLinearGradientPathGeometry;
            RefreshColor();
            RefreshPointCollection();
        }

        /// <summary>
        /// Does nothing until DrawColumn has set the group. Fill and stroke share one brush made
        /// from the group's Color string, so every column in a group gets the same color.
        /// </summary>
        public void RefreshColor()
        {
            if (_columnGroupInfo != null)
            {
                string c = _columnGroupInfo.Color;
                var columnLinear = new SolidColorBrush();
                columnLinear.Color = (Color)ColorConverter.ConvertFromString(c);
                _columnPath.Stroke = columnLinear;
                _columnPath.Fill = columnLinear;
            }
        }

        public void RefreshPointCollection()
        {
            // Maps a data value to canvas Y with y = yh - (v - miny) * yh / (maxy - miny).
            // Example: yh 200, miny 0, maxy 100 and v 25 give 200 - 50 = 150, while v equal to
            // maxy gives 0, the top edge.
            double startPointY = _yh - (_startValue - _miny) * _yh / (_maxy - _miny);
            double endPointY = _yh - (_endValue - _miny) * _yh / (_maxy - _miny);
            //值越大，y越向上层
            double valueBigPontY;
            double valueSmallPontY;
            // Ordering the two pixel Y values lets StartValue and EndValue come in either order.
            // valueBigPontY is the larger pixel Y, which is the lower edge on screen.
            if (startPointY > endPointY)
            {
                valueBigPontY = startPointY;
                valueSmallPontY = endPointY;
            }
            else
            {
                valueBigPontY = endPointY;
                valueSmallPontY = startPointY;
            }
            _columnPathFigure.Segments.Clear();
            // The rectangle spans xStart ± (xMark/2 - 1); with xMark 3 that is xStart - 0.5 to
            // xStart + 0.5, one pixel wide. The points run lower-left, upper-left, upper-right,
            // lower-right, then back to the start, which closes the outline.
            Point pStart = new Point(_xStart - _xMark / 2 + 1, valueBigPontY);
            _columnPathFigure.StartPoint = pStart;

            Point pStart1 = new Point(_xStart - _xMark / 2 + 1, valueSmallPontY);
            AddLineSegment(pStart1, _columnPathFigure);

            Point pStart2 = new Point(_xStart + _xMark / 2 - 1, valueSmallPontY);
            AddLineSegment(pStart2, _columnPathFigure);

            Point pStart3 = new Point(_xStart + _xMark / 2 - 1, valueBigPontY);
            AddLineSegment(pStart3, _columnPathFigure);

            Point pStart4 = new Point(_xStart - _xMark / 2 + 1, valueBigPontY);
            AddLineSegment(pStart4, _columnPathFigure);
        }

        /// <summary>
        /// Appends a straight line from the figure's current end point to p.
        /// </summary>
        public void AddLineSegment(Point p, PathFigure pathFigure)
        {
            LineSegment lineSegment = new LineSegment();
            lineSegment.Point = p;
            pathFigure.Segments.Add(lineSegment);
        }
    }

    /// <summary>
    /// 坐标Model
    /// </summary>
    public class CoordinatesInfoType
    {
        private string _yName = string.Empty;
        public string YName
        {
            get { return _yName; }
            set { _yName = value; }
        }


        /// <summary>
        /// 最大值
        /// </summary>
        private double _yMaxValue;
        public double YMaxValue
        {
            get
            {
                return _yMaxValue;
            }

            set
            {
                _yMaxValue = value;
            }
        }
        /// <summary>
        /// 最小值
        /// </summary>
        private double _yMinValue;
        public double YMinValue
        {
            get
            {
                return _yMinValue;
            }

            set
            {
                _yMinValue = value;
            }
        }
        /// <summary>
        /// 纵坐标显示数据
        /// </summary>
        private int _yMarkCount;

        public int YMarkCount
        {
            get { return _yMarkCount; }
            set { _yMarkCount = value; }
        }
        private string _xName = string.Empty;

        public string XName
        {
            get { return _xName; }
            set { _xName = value; }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        private double _xMaxValue;
        public double XMaxValue
        {
            get
            {
                return _xMaxValue;
            }

            set
            {
                _xMaxValue = value;
            }
        }
        /// <summary>
        /// 最小值
        /// </summary>
        private double _xMinValue;
        public double XMinValue
        {
            get
            {
                return _xMinValue;
            }

            set
            {
                _xMinValue = value;
            }
        }

        /// <summary>
        /// 横坐标显示数据
        /// </summary>
        private int _xMarkCount;

        /// <summary>
        /// The number of intervals between X tick marks; when isXMark is set, DrawPlaneCurveMark
        /// draws XMarkCount + 1 ticks.
        /// </summary>
        public int XMarkCount
        {
            get { return _xMarkCount; }
            set { _xMarkCount = value; }
        }

        /// <summary>
        /// 横轴开始值
        /// </summary>
        private double _xs;
        /// <summary>
        ///宽
        /// </summary>
        private double _xw;

        /// <summary>
        /// 纵轴开始值
        /// </summary>
        private double _ys;
        /// <summary>
        /// 高
        /// </summary>
        private double _yh;

        private string _color;
        /// <summary>
        /// Clears the canvas and redraws the axes and marks for one chart type. It records the
        /// width and plot height in fields that GetXPosition and DrawPlaneCurveMark read, so it
        /// must run before any chart asks for X positions.
        /// </summary>
        internal void DrawCoordinates(Canvas canvas, bool isXMark = false, ChartType chartType = ChartType.HomePageView)
        {
            canvas.Children.Clear();
            _xs = 0;
            _xw = canvas.ActualWidth;
            // FilterView uses the full canvas height, while other types leave 50 pixels below the
            // plot height. Example: a HomePageView canvas 250 pixels high gives _yh 200, and the
            // axis is drawn 10 pixels lower, at y 210.
            if (chartType == ChartType.FilterView)
            {
                _yh = canvas.ActualHeight;
            }
            else
            {
                _yh = canvas.ActualHeight - 50;
            }
            _ys = _yh;
            Point pXStart = new Point(_xs, _ys);
            // pYStart stays at (0,0) for any chart type not tested below.
            Point pYStart = new Point();
            if (chartType == ChartType.HomePageView)
            {
                pYStart = new Point(_xs, _ys + 10);
            }
            if (chartType == ChartType.AuditionView)
            {
                pYStart = new Point(_xs, _ys + 10);
            }
            if (chartType == ChartType.FilterView)
            {
                pYStart = new Point(_xs, _ys);
            }

            _color = "#545454";
            // Both helpers receive pYStart in their pXStart parameter and pXStart in their pYStart
            // parameter. They draw from the values they are given, so the X axis and ticks sit at
            // pYStart's height.
            DrawPlaneCurveMark(canvas, _color, 0, pYStart, pXStart, _xw, _yh, isXMark, chartType);
            DrawPlaneCurveAxis(canvas, _color, 0, pYStart, pXStart, _xw, _yh, chartType);
        }

        /// <summary>
        /// 坐标轴
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="color">颜色</param>
        internal void DrawPlaneCurveAxis(Canvas canvas, string color, double offset, Point pXStart, Point pYStart, double xw, double yh, ChartType chartType = ChartType.HomePageView)
        {
            // Only FilterView gets a vertical Y axis, rising yh pixels from its start point.
            // HomePageView and FilterView get a horizontal X axis xw long, and AuditionView gets
            // neither line here.
            PathGeometry pathGeometry = new PathGeometry();
            if (chartType == ChartType.FilterView)
            {
                LineGeometry lineYZhou = new LineGeometry();
                lineYZhou.StartPoint = new Point(pYStart.X + offset, pYStart.Y);
                lineYZhou.EndPoint = new Point(pYStart.X + offset, pYStart.Y - yh);
                pathGeometry.AddGeometry(lineYZhou);
            }
            if (chartType == ChartType.HomePageView || chartType == ChartType.FilterView)
            {
                LineGeometry lineXZhou = new LineGeometry();
                lineXZhou.StartPoint = new Point(pXStart.X, pXStart.Y + offset);
                lineXZhou.EndPoint = new Point(pXStart.X + xw, pXStart.Y + offset);
                pathGeometry.AddGeometry(lineXZhou);
            }

            // Both axis lines share one Path, and so one stroke.
            Path path = new Path();
            path.StrokeThickness = 1;
            path.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            path.Data = pathGeometry;
            canvas.Children.Add(path);
        }
        /// <summary>
        /// Draws the X tick marks and labels when isXMark is set, and the Y name for FilterView.
        /// Tick spacing uses the _xw field rather than the xw argument; DrawCoordinates passes the
        /// same value to both.
        /// </summary>
        internal void DrawPlaneCurveMark(Canvas canvas, string color, double offset, Point pXStart, Point pYStart, double xw, double yh, bool isXMark = false, ChartType chartType = ChartType.HomePageView)
        {
            PathGeometry pathGeometry = new PathGeometry();
            if (isXMark)
            {
                // Example: _xw 600 and XMarkCount 6 give a spacing of 100 and seven ticks, at x 0,
                // 100, ..., 600.
                double xMerk = _xw / XMarkCount;
                for (int index = 0; index < XMarkCount + 1; index++)
                {
                    LineGeometry gridLine = new LineGeometry();
                    gridLine.StartPoint = new Point(pXStart.X + xMerk * index, pXStart.Y);
                    if (chartType == ChartType.HomePageView || chartType == ChartType.FilterView)
                    {
                        // Even ticks are long and odd ticks short: 15 and 5 pixels down for
                        // HomePageView and FilterView, and 20 and 10 for other types.
                        if (index % 2 == 0)
                        {
                            gridLine.EndPoint = new Point(pXStart.X + xMerk * index, pXStart.Y + 15);
                        }
                        else
                        {
                            gridLine.EndPoint = new Point(pXStart.X + xMerk * index, pXStart.Y + 5);
                        }
                    }
                    else
                    {
                        if (index % 2 == 0)
                        {
                            gridLine.EndPoint = new Point(pXStart.X + xMerk * index, pXStart.Y + 20);
                        }
                        else
                        {
                            gridLine.EndPoint = new Point(pXStart.X + xMerk * index, pXStart.Y + 10);
                        }
                    }
                    pathGeometry.AddGeometry(gridLine);
                    // AuditionView also gets a second row of ticks at negative Y, from -10 up to
                    // -30 or -20, which lies above the canvas top.
                    if (chartType == ChartType.AuditionView)
                    {
                        LineGeometry gridLine1 = new LineGeometry();
                        gridLine1.StartPoint = new Point(pXStart.X + xMerk * index, -10);
                        if (index % 2 == 0)
                        {
                            gridLine1.EndPoint = new Point(pXStart.X + xMerk * index, -30);
                        }
                        else
                        {
                            gridLine1.EndPoint = new Point(pXStart.X + xMerk * index, -20);
                        }
                        pathGeometry.AddGeometry(gridLine1);
                    }
                }
                if (chartType == ChartType.HomePageView)
                {
                    TextBlock textBlockXName = new TextBlock();
                    textBlockXName.FontSize = 14;
                    textBlockXName.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
                    textBlockXName.Text = XName.ToString();
                    // The label sits 5 pixels past the right end of the axis and 28 pixels up from
                    // the canvas bottom.
                    Canvas.SetLeft(textBlockXName, xw + 5);
                    Canvas.SetBottom(textBlockXName, 28);
                    canvas.Children.Add(textBlockXName);
                }
                else
                {
                    if (chartType == ChartType.FilterView)
                    {
                        // FilterView labels both ends of the X range with 50-wide centred text
                        // blocks at left -20 and xw - 20, 16 pixels below the axis. Each label's
                        // centre therefore lies 5 pixels right of its tick.
                        TextBlock textBlockXMinValue = new TextBlock();
                        textBlockXMinValue.TextAlignment = TextAlignment.Center;
                        textBlockXMinValue.Width = 50;
                        textBlockXMinValue.FontSize = 20;
                        textBlockXMinValue.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
                        textBlockXMinValue.Text = XMinValue.ToString();
                        Canvas.SetLeft(textBlockXMinValue, -20);
                        Canvas.SetTop(textBlockXMinValue, pXStart.Y + 16);
                        canvas.Children.Add(textBlockXMinValue);

                        TextBlock textBlockXMaxValue = new TextBlock();
                        textBlockXMaxValue.TextAlignment = TextAlignment.Center;
                        textBlockXMaxValue.Width = 50;
                        textBlockXMaxValue.FontSize = 20;
                        textBlockXMaxValue.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
                        textBlockXMaxValue.Text = XMaxValue.ToString();
                        Canvas.SetLeft(textBlockXMaxValue, xw - 20);
                        Canvas.SetTop(textBlockXMaxValue, pXStart.Y + 16);
                        canvas.Children.Add(textBlockXMaxValue);

                        TextBlock textBlockXName = new TextBlock();
                        textBlockXName.FontSize = 14;
                        textBlockXName.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
                        textBlockXName.Text = XName.ToString();
                        Canvas.SetLeft(textBlockXName, xw + 5);
                        Canvas.SetTop(textBlockXName, pXStart.Y - 7);
                        canvas.Children.Add(textBlockXName);
                    }
                }
            }
            if (chartType == ChartType.FilterView)
            {
                TextBlock textBlockYName = new TextBlock();
                textBlockYName.FontSize = 14;
                textBlockYName.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
                textBlockYName.Text = YName.ToString();
                // SetRight measures from the canvas's right edge, so xw + 5 on a canvas xw wide
                // puts the label's right edge at x = -5, left of the Y axis.
                Canvas.SetRight(textBlockYName, xw + 5);
                Canvas.SetTop(textBlockYName, 0);
                canvas.Children.Add(textBlockYName);
            }

            Path path = new Path();
            // HomePageView draws its ticks 1 pixel thick; every other type draws them 0.5 pixels
            // thick.
            if (chartType == ChartType.HomePageView)
            {
                path.StrokeThickness = 1;
            }
            else
            {
                path.StrokeThickness = 0.5;
            }
            path.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            path.Data = pathGeometry;
            canvas.Children.Add(path);
        }
        /// <summary>
        /// 根据X值获取X轴坐标
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public double GetXPosition(double x)
        {
            // Maps [XMinValue, XMaxValue] linearly onto [0, _xw], where _xw comes from the last
            // DrawCoordinates; before that call it is 0 and every X maps to 0. Example: range
            // 0..100, _xw 500 and x 20 give 100. Values outside the range land off the axis.
            double timeTemp = x - XMinValue;
            double xCount = XMaxValue - XMinValue;
            return _xw * timeTemp / xCount;
        }
    }

    /// <summary>
    /// 曲线图组
    /// </summary>
    public class CurveGroupInfo : ChartBase
    {
        /// <summary>
        /// Applied to the Polyline when DrawGeometricFigure creates it, so a later change only
        /// shows on the next draw.
        /// </summary>
        private double _curveStrokeThickness;

        public double CurveStrokeThickness
        {
            get { return _curveStrokeThickness; }
            set { _curveStrokeThickness = value; }
        }

        private List<PointInfo> _curvePointListInfo = new List<PointInfo>();
        /// <summary>
        /// 坐标点集合
        /// </summary>
        public List<PointInfo> CurvePointListInfo
        {
            get { return _curvePointListInfo; }
            set { _curvePointListInfo = value; }
        }
        private double _yh;

        private double _xw;

        private double _maxy;

        private double _miny;

        private double _xMark;

        /// <summary>
        /// One collection is kept for the object's life. Each new Polyline is bound to it, and a
        /// refresh rewrites it in place so the bound line follows.
        /// </summary>
        private PointCollection _pointCollection = new System.Windows.Media.PointCollection();

        private Polyline _polyline;

        /// <summary>
        /// The bottom-left corner of the last canvas drawn on, used to close the filled FilterView
        /// shape.
        /// </summary>
        Point pXStart;

        /// <summary>
        /// Clears the canvas and records its size and the Y range, then adds a new Polyline in the
        /// group's Color and fills in its points.
        /// </summary>
        public override void DrawGeometricFigure(Canvas canvas, double maxy, double miny, CoordinatesInfoType coordinates)
        {
            this.Coordinates = coordinates;
            canvas.Children.Clear();
            double xs = 0;
            var xw = canvas.ActualWidth;
            var yh = canvas.ActualHeight;
            var ys = canvas.ActualHeight;
            pXStart = new Point(xs, yh);
            this.Coordinates = coordinates;
            _xMark = xw / CurvePointListInfo.Count;
            _xw = xw;
            _yh = yh;
            _maxy = maxy;
            _miny = miny;
            _polyline = new System.Windows.Shapes.Polyline();
            _polyline.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Color));
            _polyline.StrokeThickness = CurveStrokeThickness;
            _polyline.Points = _pointCollection;
            // Only FilterView fills the shape, which RefreshCurvePointCollection closes down to
            // the bottom edge.
            if (this.ChartType == Model.ChartType.FilterView)
            {
                _polyline.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Color));
            }
            canvas.Children.Add(_polyline);
            RefreshCurvePointCollection();
        }

        public override void RefreshGeometricFigure()
        {
            RefreshCurvePointCollection();
        }
        /// <summary>
        /// Rebuilds the points from the current data and the scale saved by the last
        /// DrawGeometricFigure, using the same value-to-pixel formula as the columns. For
        /// FilterView the list starts at the bottom-left corner and, after the last data point,
        /// drops straight down and returns to that corner. Example: on a 200-high canvas, pixels
        /// (100,50) and (300,80) become (0,200), (100,50), (300,80), (300,200), (0,200).
        /// </summary>
        internal void RefreshCurvePointCollection()
        {
            _pointCollection.Clear();
            if (this.ChartType == Model.ChartType.FilterView)
            {
                _pointCollection.Add(pXStart);
            }
            for (int i = 0; i < _curvePointListInfo.Count; i++)
            {
                double yTemp = _yh - (_curvePointListInfo[i].YValue - _miny) * _yh / (_maxy - _miny);
                Point point = new Point();
                double x = Coordinates.GetXPosition(_curvePointListInfo[i].XValue);
                point.X = x;
                point.Y = yTemp;
                _pointCollection.Add(point);
                // The closing points are added inside the loop on the last index, so an empty list
                // in FilterView yields only the starting corner.
                if (i == _curvePointListInfo.Count - 1 && this.ChartType == Model.ChartType.FilterView)
                {
                    Point point1 = new Point();
                    point1.X = x;
                    point1.Y = pXStart.Y;
                    _pointCollection.Add(point1);
                    _pointCollection.Add(pXStart);
                }
            }
        }
        /// <summary>
        /// Returns the highest YValue, or double.MinValue when there are no points.
        /// </summary>
        public override double GetMaxValue()
        {
            double maxValue = double.MinValue;
            if (CurvePointListInfo != null && CurvePointListInfo.Count > 0)
            {
                double maxValueTemp = CurvePointListInfo.Max(o => o.YValue);
                if (maxValue < maxValueTemp)
                {
                    maxValue = maxValueTemp;
                }
            }
            return maxValue;
        }


        /// <summary>
        /// Returns the lowest YValue, or double.MaxValue when there are no points.
        /// </summary>
        public override double GetMinValue()
        {
            double minValue = double.MaxValue;
            if (CurvePointListInfo != null && CurvePointListInfo.Count > 0)
            {
                double maxValueTemp = CurvePointListInfo.Min(o => o.YValue);
                if (minValue > maxValueTemp)
                {
                    minValue = maxValueTemp;
                }
            }
            return minValue;
        }
    }
}
