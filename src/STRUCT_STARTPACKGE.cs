/// <summary>
/// A start package the player has bought, kept by product id.
/// </summary>
public class STRUCT_STARTPACKGE
{
	public string strProductID = string.Empty;
}
