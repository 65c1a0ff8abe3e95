/// <summary>
/// JSONAssets/Objectives.
/// </summary>
public class ObjectivesVO
{
	public ObjectiveVO[] objective;
}
