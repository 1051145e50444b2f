/// <summary>
/// Read-only record with no setters. publish and updated stay as raw strings, and status is a bare
/// int.
/// </summary>
public class IxdalorText
{
    private string  id_;
    private string  groupName_;
    private string  parentId_;
    private string  writerId_;
    private string  ownerId_;
    private string  data_;
    private int     status_;
    private string  publish_;
    private string  updated_;

    public string  id           { get { return id_; } }
    public string  groupName    { get { return groupName_; } }
	public string  parentId     { get { return parentId_; } }
	public string  writerId     { get { return writerId_; } }
	public string  ownerId      { get { return ownerId_; } }
	public string  data         { get { return data_; } }
	public int     status       { get { return status_; } }
	public string  publish      { get { return publish_; } }
	public string  updated      { get { return updated_; } }
}
