/// <summary>
/// One user of a message group.
/// </summary>
public class STRUCT_MESSAGEUSERDATA
{
	public int nGroupUID;

	public int nUserUID;
}
