// Stand-in for the BlazorComponentUtilities package, which no registry here serves: CssBuilder joins
// CSS class names with spaces, each added only when its condition holds.
namespace BlazorComponentUtilities;

public struct CssBuilder
{
    private string? _value;

    public CssBuilder(string value) => _value = value;

    public CssBuilder AddClass(string value, bool when = true)
    {
        if (when) _value = string.IsNullOrEmpty(_value) ? value : $"{_value} {value}";
        return this;
    }

    public string Build() => _value?.Trim() ?? string.Empty;

    public override string ToString() => Build();
}
