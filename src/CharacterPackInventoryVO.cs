/// <summary>
/// An entry of the saved character pack inventory. Nothing reads an entry's contents yet; the
/// profile only loads and saves the list.
/// </summary>
public class CharacterPackInventoryVO
{
}
