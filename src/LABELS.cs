/// <summary>
/// Indices into StringKeys.LABELS.
/// </summary>
public enum LABELS
{
	SETTING_CONNECT,
	SETTING_DISCONNECT
}
