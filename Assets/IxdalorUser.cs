/// <summary>
/// User record of thirteen private fields, of which only nickname has an accessor;
/// PeopleUserCallBackLib fills it from JSON after stripping the quotes around the age value.
/// </summary>
public class IxdalorUser
{
    private string  id_;
    private string  displayName_;
    private string  nickname_;
    private string  aboutMe_;
    private int     age_;
    private string  birthday_;
    private string  gender_;
    private bool    hasApp_;
    private string  thumbnailUrl_;
    private string  jobType_;
    private string  bloodType_;
    private bool    ageRestricted_;
    private bool    isVerified_;

    public string      nickname    { get { return nickname_; } set { nickname_ = value; } }
}
