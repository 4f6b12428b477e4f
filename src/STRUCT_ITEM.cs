/// <summary>
/// Pairs an item UID and count with its spec; ClearData replaces the spec with a fresh instance.
/// </summary>
public class STRUCT_ITEM
{
	public int nItemUID;

	public int nItemCount;

	public SPEC_ITEM specItem;

	public STRUCT_ITEM()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.specItem = new SPEC_ITEM();
		this.nItemUID = 0;
		this.nItemCount = 0;
	}
}
