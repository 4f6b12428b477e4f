/// <summary>
/// One friend entry for battle: its user data plus exactly three card slots. The slots are created
/// once and reused by ClearData.
/// </summary>
public class STRUCT_BATTLEFRIEND
{
	public STRUCT_USERDATA tUserData;

	public STRUCT_CARDDATA[] tCardData;

	public int nAttendDatetime;

	public int nSendRubyDatetime;

	public int nReadyFlag;

	public STRUCT_BATTLEFRIEND()
	{
		this.tUserData = new STRUCT_USERDATA();
		this.tCardData = new STRUCT_CARDDATA[3];
		for (int i = 0; i < this.tCardData.Length; i++)
		{
			this.tCardData[i] = new STRUCT_CARDDATA();
		}
		this.ClearData();
	}

	public void ClearData()
	{
		this.tUserData.ClearData();
		for (int i = 0; i < this.tCardData.Length; i++)
		{
			this.tCardData[i].ClearData();
		}
		this.nAttendDatetime = 0;
		this.nSendRubyDatetime = 0;
		this.nReadyFlag = 0;
	}

	public bool IsFriendCardData(int nCardUID)
	{
		bool result = false;
		bool result2;

		// A UID of 0 is the empty-slot value, so it never counts as a match even though cleared
		// slots hold 0.
		if (nCardUID == 0)
		{
			result2 = false;
		}
		else
		{
			for (int i = 0; i < this.tCardData.Length; i++)
			{
				if (this.tCardData[i].nCardUID == nCardUID)
				{
					return true;
				}
			}
			result2 = result;
		}
		return result2;
	}

	/// <summary>
	/// Returns null when no slot matches. UID 0 does match a cleared slot.
	/// </summary>
	public STRUCT_CARDDATA GetCardData(int nCardUID)
	{
		STRUCT_CARDDATA result;

		for (int i = 0; i < this.tCardData.Length; i++)
		{
			if (this.tCardData[i].nCardUID == nCardUID)
			{
				result = this.tCardData[i];
				return result;
			}
		}
		result = null;
		return result;
	}

	/// <summary>
	/// Places the card at the same index its UID has in tUserData.nUserHeroUID. The slot object is
	/// replaced, not copied into. A card whose UID is not listed there is dropped without notice.
	/// </summary>
	public void AddCardData(STRUCT_CARDDATA tAddCardData)
	{
		for (int i = 0; i < this.tUserData.nUserHeroUID.Length; i++)
		{
			if (this.tUserData.nUserHeroUID[i] == tAddCardData.nCardUID)
			{
				this.tCardData[i] = tAddCardData;
				break;
			}
		}
	}

	public int GetHP()
	{
		int num = 0;
		for (int i = 0; i < this.tCardData.Length; i++)
		{
			num += this.tCardData[i].nCardHP;
		}
		return num;
	}

	public int GetAttack()
	{
		int num = 0;
		for (int i = 0; i < this.tCardData.Length; i++)
		{
			num += this.tCardData[i].nCardAttack;
		}
		return num;
	}

	public int GetSpeed()
	{
		int num = 0;
		for (int i = 0; i < this.tCardData.Length; i++)
		{
			num += this.tCardData[i].nCardSpeed;
		}
		// Average over all three slots, with empty slots counted as 0. For example, speeds 90, 60
		// and 0 give 150/3 = 50.
		int result = num / 3;
		return result;
	}
}
