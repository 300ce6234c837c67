/// <summary>
/// Plain data models: an SKU code with a float quantity, a response with status text, message and
/// per-channel flags, and SKU data paired with a location code.
/// </summary>
public class SKUInventory
{
    public string SKUCode { get; set; }
    public float Qty { get; set; }
}


public class Resp
{
    public string ResStatus { get; set; }
    public bool EmailStatus { get; set; }
    public bool SMSStatus { get; set; }
    public bool WhatsupStatus { get; set; }
    public string ResMessage { get; set; }
}
public class SkusDataQtyModel
{
    public string SkusData { get; set; }
    public string Loccode { get; set; }
}
