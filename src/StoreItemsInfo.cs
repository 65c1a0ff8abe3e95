/// <summary>
/// One tile of a menu store list: type is the page it shows on ("talisman", "boobucks",
/// "characterpacks" or "hotels"), id the thing it sells (a creature pack's id on the creature
/// page), displayName and description string keys, spriteId the name of its sprite.
/// </summary>
public class StoreItemsInfo
{
	public int id;
	public string type;
	public string displayName;
	public string description;
	public string price;
	public string spriteId;
}
