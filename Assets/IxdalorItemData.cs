 
/// <summary>
/// Value type with an id, name, integer price, description and image URL, each a plain get/set
/// property over its field; BankInventry's success callback fills one from a JSON object.
/// </summary>
public struct IxdalorItemData
{
    private string  id_;
    private string  name_;
    private int     price_;
    private string  description_;
    private string  imageUrl_;
    
    public string   id          { get { return id_; } set { id_ = value; } }
    public string   name        { get { return name_; } set { name_ = value; } }
    public int      price       { get { return price_; } set { price_ = value; } }
    public string   description { get { return description_; } set { description_ = value; } }
    public string   imageUrl    { get { return imageUrl_; } set { imageUrl_ = value; } }
}
