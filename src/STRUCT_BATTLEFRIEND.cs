/// <summary>
/// Holds a friend's user record and three card slots, with timestamps and a ready flag, and derives
/// team HP, attack and average speed from those slots. The slots are allocated once and ClearData
/// resets them in place. AddCardData instead stores the caller's card object in the slot whose
/// index matches that card's UID position in the user's hero UID list.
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
		bool result;

		// UID 0 is rejected up front because cleared slots carry UID 0 and would otherwise match.
		if (nCardUID == 0)
		{
			result = false;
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
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Has no zero guard, so asking for UID 0 returns the first cleared slot; when nothing matches,
	/// it returns null.
	/// </summary>
	public STRUCT_CARDDATA GetCardData(int nCardUID)
	{
		for (int i = 0; i < this.tCardData.Length; i++)
		{
			if (this.tCardData[i].nCardUID == nCardUID)
			{
				return this.tCardData[i];
			}
		}
		return null;
	}

	/// <summary>
	/// When the UID is absent from the hero UID list, the slots stay as they were.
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
		int nSum = 0;
		for (int i = 0; i < this.tCardData.Length; i++)
		{
			nSum += this.tCardData[i].nCardHP;
		}
		return nSum;
	}

	public int GetAttack()
	{
		int nSum = 0;
		for (int i = 0; i < this.tCardData.Length; i++)
		{
			nSum += this.tCardData[i].nCardAttack;
		}
		return nSum;
	}

	public int GetSpeed()
	{
		int nSum = 0;
		for (int i = 0; i < this.tCardData.Length; i++)
		{
			nSum += this.tCardData[i].nCardSpeed;
		}
		// Divides by a fixed 3 even when some slots are empty: speeds 120, 90 and 0 give 210 / 3 =
		// 70.
		return nSum / 3;
	}
}
