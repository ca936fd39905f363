/// <summary>
/// Lists four power kinds, with None as the zero default value.
/// </summary>
public enum PowerType
{
    None,
    Shoot,
    Stick,
    Dash,
}
