 
/// <summary>
/// Value type, so copies are independent. Fields that are never filled stay null or 0.
/// </summary>
public struct IxdalorItemData
{
    private string  id_;
    private string  name_;
    private int     price_;
    private string  description_;
    private string  imageUrl_;
    
    public string   id          { get { return id_; } }
    public string   name        { get { return name_; } }
    public int      price       { get { return price_; } }
    public string   description { get { return description_; } }
    public string   imageUrl    { get { return imageUrl_; } }
}
