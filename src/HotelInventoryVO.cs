/// <summary>
/// An entry of the saved hotel inventory. Nothing reads an entry's contents yet; the profile only
/// loads and saves the list.
/// </summary>
public class HotelInventoryVO
{
}
