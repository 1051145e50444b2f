/// <summary>
/// An item with a quantity.
/// </summary>
public struct IxdalorBillingItem
{
    private IxdalorItemData  item_;
    private int             quantity_;
    
    public IxdalorItemData   item    { get { return item_; } set { item_ = value; } }
    public int              quantity    { get { return quantity_; } set { quantity_ = value; } }
}
