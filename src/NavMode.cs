/// <summary>
/// Lists the navigation modes: third, cockpit, or none.
/// </summary>
public enum NavMode
{
	Third,
	Cockpit,
	None,
}
