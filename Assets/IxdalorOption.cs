/// <summary>
/// Plain holder of two public ints, start and count, both zero until assigned.
/// </summary>
public class IxdalorOption
{
    public int start;
    public int count;
}
