/// <summary>
/// publish and updated stay as raw strings, and status is a bare int.
/// </summary>
public class IxdalorText
{
    /// <summary>
    /// The identifiers of the text, its parent, its writer and its owner are kept as strings with
    /// no format check.
    /// </summary>
    private string  id_;
    private string  groupName_;
    private string  parentId_;
    private string  writerId_;
    private string  ownerId_;
    private string  data_;
    /// <summary>
    /// Stored as given; no range of values is checked here.
    /// </summary>
    private int     status_;
    private string  publish_;
    private string  updated_;

    /// <summary>
    /// Every property is a bare pass-through to its field, so any value, null included, is stored
    /// unchanged and read back as set.
    /// </summary>
    public string  id           { get { return id_; } set { id_ = value; } }
    public string  groupName    { get { return groupName_; } set { groupName_ = value; } }
	public string  parentId     { get { return parentId_; } set { parentId_ = value; } }
	public string  writerId     { get { return writerId_; } set { writerId_ = value; } }
	public string  ownerId      { get { return ownerId_; } set { ownerId_ = value; } }
	public string  data         { get { return data_; } set { data_ = value; } }
	public int     status       { get { return status_; } set { status_ = value; } }
	public string  publish      { get { return publish_; } set { publish_ = value; } }
	public string  updated      { get { return updated_; } set { updated_ = value; } }
}
