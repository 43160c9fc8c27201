// Stand-in for the Blazor-ApexCharts package, which no registry here serves: a plain chart component
// that shows each of its series as text (the series' name, then each point's X and Y), with the
// option and series members the portal sets. No chart is drawn.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ApexCharts;

public enum SeriesType { Area, Bar, Donut, Line, Pie }

public enum Mode { Light, Dark }

public enum PaletteType { Palette1, Palette2, Palette3 }

public class AxisTitle { public string? Text { get; set; } }

public class XAxis
{
    public AxisTitle? Title { get; set; }
    public int? DecimalsInFloat { get; set; }
}

public class YAxis
{
    public AxisTitle? Title { get; set; }
    public string? SeriesName { get; set; }
    public int? DecimalsInFloat { get; set; }
}

public class PlotOptionsBar { public bool? Horizontal { get; set; } }

public class PlotOptions { public PlotOptionsBar? Bar { get; set; } }

public class Theme
{
    public Mode? Mode { get; set; }
    public PaletteType? Palette { get; set; }
}

public class ApexChartOptions<TItem> where TItem : class
{
    public XAxis? Xaxis { get; set; }
    public List<YAxis>? Yaxis { get; set; }
    public PlotOptions? PlotOptions { get; set; }
    public Theme? Theme { get; set; }
}

public class DataPoint<TItem>
{
    public object? X { get; set; }
    public decimal? Y { get; set; }
    public IEnumerable<TItem> Items { get; set; } = [];
}

public class ApexChart<TItem> : ComponentBase where TItem : class
{
    private readonly List<ApexPointSeries<TItem>> _series = [];

    [Parameter] public string? Title { get; set; }
    /// <summary>
    /// Height, Width and Options are accepted but never read in this stub, whereas the library uses
    /// them to size, theme and lay out the chart it draws.
    /// </summary>
    [Parameter] public object? Height { get; set; }
    [Parameter] public object? Width { get; set; }
    [Parameter] public ApexChartOptions<TItem> Options { get; set; } = new();
    [Parameter] public RenderFragment? ChildContent { get; set; }

    internal void AddSeries(ApexPointSeries<TItem> series)
    {
        if (!_series.Contains(series)) _series.Add(series);
    }

    /// <summary>
    /// The animate argument is ignored here and only the text list is re-rendered, whereas the
    /// library's UpdateSeriesAsync redraws the chart through JavaScript.
    /// </summary>
    public Task UpdateSeriesAsync(bool animate = false)
    {
        StateHasChanged();
        return Task.CompletedTask;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "apexcharts-standin");
        if (!string.IsNullOrEmpty(Title))
            builder.AddMarkupContent(2, $"<div class=\"apexcharts-title\">{System.Net.WebUtility.HtmlEncode(Title)}</div>");
        builder.OpenComponent<CascadingValue<ApexChart<TItem>>>(3);
        builder.AddComponentParameter(4, "Value", this);
        builder.AddComponentParameter(5, "IsFixed", true);
        builder.AddComponentParameter(6, "ChildContent", ChildContent);
        builder.CloseComponent();
        builder.CloseElement();
    }
}

public class ApexPointSeries<TItem> : ComponentBase where TItem : class
{
    [CascadingParameter] public ApexChart<TItem>? Chart { get; set; }
    [Parameter] public string? Name { get; set; }
    [Parameter] public IEnumerable<TItem> Items { get; set; } = [];
    [Parameter] public Func<TItem, object?> XValue { get; set; } = _ => null;
    [Parameter] public Func<TItem, decimal?> YValue { get; set; } = _ => null;
    [Parameter] public Func<IEnumerable<TItem>, decimal?>? YAggregate { get; set; }
    [Parameter] public SeriesType SeriesType { get; set; }
    [Parameter] public Func<DataPoint<TItem>, object>? OrderBy { get; set; }
    [Parameter] public Func<DataPoint<TItem>, object>? OrderByDescending { get; set; }

    protected override void OnParametersSet() => Chart?.AddSeries(this);

    /// <summary>
    /// The series' points: items grouped by their X value, Y aggregated by YAggregate within each group,
    /// or summed where it is not set.
    /// </summary>
    public IEnumerable<DataPoint<TItem>> GetPoints()
    {
        var points = (Items ?? []).GroupBy(XValue).Select(g => new DataPoint<TItem>
        {
            X = g.Key,
            Y = YAggregate is null ? g.Sum(YValue) : YAggregate(g),
            Items = g.ToList()
        });
        if (OrderBy is not null) points = points.OrderBy(OrderBy);
        if (OrderByDescending is not null) points = points.OrderByDescending(OrderByDescending);
        return points;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "dl");
        builder.AddAttribute(1, "class", $"apexcharts-series apexcharts-{SeriesType.ToString().ToLowerInvariant()}");
        builder.OpenElement(2, "dt");
        builder.AddContent(3, Name);
        builder.CloseElement();
        foreach (var point in GetPoints())
        {
            builder.OpenElement(4, "dd");
            builder.AddContent(5, $"{point.X}: {point.Y}");
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
