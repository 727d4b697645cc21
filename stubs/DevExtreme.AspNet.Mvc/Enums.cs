// Stand-in for DevExtreme.AspNet.Mvc's enums, which no registry here serves: only the members the
// views use. Each is written into the widget options as its camelCase name, or as its Description.
using System.ComponentModel;

namespace DevExtreme.AspNet.Mvc
{
    public enum SelectionMode { None, Single, Multiple }
    public enum ColumnResizingMode { NextColumn, Widget }
    public enum GridSortingMode { None, Single, Multiple }
    public enum GridEditMode { Batch, Cell, Form, Popup, Row }
    public enum GridCommandColumnType { Adaptive, Buttons, DetailExpand, Selection }
    public enum GridColumnButtonName { Cancel, Delete, Edit, Save, Undelete }
    public enum GridColumnDataType { Boolean, Date, [Description("datetime")] DateTime, Number, Object, String }
    public enum CollectionSearchMode { Contains, StartsWith, Equals }
    public enum HorizontalAlignment { Center, Left, Right }
    public enum ToolbarItemLocation { After, Before, Center }
    public enum SummaryType { Avg, Count, Custom, Max, Min, Sum }
    public enum SortOrder { Asc, Desc }
    public enum Format { ShortDate, ShortTime, ShortDateShortTime, Currency, Decimal, Percent }
    public enum SeriesType { Bar, Line, StackedLine, StackedSpline, StepLine }
    public enum VizPalette { Bright, Large, Material, Office }
    public enum DiscreteAxisDivisionMode { BetweenLabels, CrossLabels }
    public enum ChartDataType { [Description("datetime")] DateTime, Numeric, String }
    public enum AxisScaleType { Continuous, Discrete, Logarithmic }
    public enum VerticalEdge { Bottom, Top }
    public enum Position { Bottom, Left, Right, Top }
}
