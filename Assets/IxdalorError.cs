/// <summary>
/// Error payload parsed from JSON; code can only be set, while description can be read and written.
/// </summary>
public class
	IxdalorError
{
	int code_;
	string description_;

	public
	IxdalorError() {}

	public int code { set { code_ = value; } }
	public string description
	{
		set
		{
			description_ = value;
		}

		get
		{
			return description_;
		}
	}
}
