/// <summary>
/// An item with a quantity; it has getters only.
/// </summary>
public struct IxdalorBillingItem
{
    private IxdalorItemData  item_;
    private int             quantity_;
    
    public IxdalorItemData   item    { get { return item_; } }
    public int              quantity    { get { return quantity_; } }
}
