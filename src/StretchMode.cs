/// <summary>
/// Names three stretch modes, Center, Fit and Fill; Center is zero.
/// </summary>
public enum StretchMode
{
    Center,
    Fit,
    Fill
}
