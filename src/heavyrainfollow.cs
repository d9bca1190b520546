/// <summary>
/// The heavy-rain twin of snowFollow: it keeps the rain above the helicopter the same way.
/// </summary>
public class heavyrainfollow : snowFollow
{
}
