/// <summary>
/// One objective type: name is an ObjectivesManager.TYPES name (also its icon sprite), color a hex
/// colour.
/// </summary>
public class ObjectiveVO
{
	public string name;
	public string color;
}
