using System.Collections.Generic;

/// <summary>
/// A message group and its users, kept by user UID. Group 0 marks an empty slot.
/// </summary>
public class STRUCT_MESSAGEGROUPDATA
{
	public int nGroupUID;

	public SortedList<int, STRUCT_MESSAGEUSERDATA> listUserData = new SortedList<int, STRUCT_MESSAGEUSERDATA>();

	public void ClearData()
	{
		this.nGroupUID = 0;
		this.listUserData.Clear();
	}

	/// <summary>
	/// Takes the group of the user and adds the user, or replaces the one with the same UID.
	/// </summary>
	public void SetUserData(STRUCT_MESSAGEUSERDATA tUserData)
	{
		this.nGroupUID = tUserData.nGroupUID;
		this.listUserData[tUserData.nUserUID] = tUserData;
	}

	public void DeleteUserData(int nUserUID)
	{
		this.listUserData.Remove(nUserUID);
	}
}
