/// <summary>
/// A Menu subclass that adds no members of its own.
/// </summary>
public class Credits : Menu
{
}
