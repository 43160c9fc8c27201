/*
 * One chart point pairing a string x label with an immutable typed y value.
 */
namespace PRIVETEC.Shared.Models.Analytics;

public class ChartData<T>
{
    public ChartData(string xValue, T yValue)
    {
        XValue = xValue;
        YValue = yValue;
    }

    public string XValue { get; }
    public T YValue { get; }
}
