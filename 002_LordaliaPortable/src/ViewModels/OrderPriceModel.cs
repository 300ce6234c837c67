namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Binding context type MultipricePage tests for.
    /// </summary>
    public class OrderPriceModel
    {
    }
}
