/// <summary>
/// The player's simple shop data. The game keeps one and reads nothing from it yet.
/// </summary>
public class STRUCT_SIMPLESHOP
{
}
