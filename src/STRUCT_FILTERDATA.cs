/// <summary>
/// Holds a card-list filter made of four element flags, three fight-type flags and a formation-only
/// flag. SetFilter maps a filter type and value to one flag. The Is queries treat all-on and
/// all-off alike, as meaning no filtering.
/// </summary>
public class STRUCT_FILTERDATA
{
	public bool nElement_1;

	public bool nElement_2;

	public bool nElement_3;

	public bool nElement_4;

	public bool nFightType_1;

	public bool nFightType_2;

	public bool nFightType_3;

	public bool nFormationCardOnly;

	public STRUCT_FILTERDATA()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.nElement_1 = false;
		this.nElement_2 = false;
		this.nElement_3 = false;
		this.nElement_4 = false;
		this.nFightType_1 = false;
		this.nFightType_2 = false;
		this.nFightType_3 = false;
		this.nFormationCardOnly = false;
	}

	/// <summary>
	/// Type 1 selects element flags 1 to 4 and type 2 selects fight-type flags 1 to 3; any other
	/// type or value is ignored. The formation-only flag is not set here.
	/// </summary>
	public void SetFilter(int nFilterType, int nFilterValue, bool bChecked)
	{
		if (nFilterType == 1)
		{
			if (nFilterValue == 1)
			{
				this.nElement_1 = bChecked;
			}
			else if (nFilterValue == 2)
			{
				this.nElement_2 = bChecked;
			}
			else if (nFilterValue == 3)
			{
				this.nElement_3 = bChecked;
			}
			else if (nFilterValue == 4)
			{
				this.nElement_4 = bChecked;
			}
		}
		else if (nFilterType == 2)
		{
			if (nFilterValue == 1)
			{
				this.nFightType_1 = bChecked;
			}
			else if (nFilterValue == 2)
			{
				this.nFightType_2 = bChecked;
			}
			else if (nFilterValue == 3)
			{
				this.nFightType_3 = bChecked;
			}
		}
	}

	/// <summary>
	/// Leaves nFormationCardOnly unchanged.
	/// </summary>
	public void SetAllFilter(bool bChecked)
	{
		this.nElement_1 = bChecked;
		this.nElement_2 = bChecked;
		this.nElement_3 = bChecked;
		this.nElement_4 = bChecked;
		this.nFightType_1 = bChecked;
		this.nFightType_2 = bChecked;
		this.nFightType_3 = bChecked;
	}

	/// <summary>
	/// Formation-only forces true. Otherwise the result is true only for a mixed selection, e.g.
	/// element 1 and fight type 2 on with the rest off.
	/// </summary>
	public bool IsChecked()
	{
		bool result;

		if (this.nFormationCardOnly)
		{
			result = true;
		}
		else if (this.nElement_1 && this.nElement_2 && this.nElement_3 && this.nElement_4 && this.nFightType_1 && this.nFightType_2 && this.nFightType_3)
		{
			result = false;
		}
		else if (!this.nElement_1 && !this.nElement_2 && !this.nElement_3 && !this.nElement_4 && !this.nFightType_1 && !this.nFightType_2 && !this.nFightType_3)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Applies the same all-or-none rule to the four element flags alone and ignores
	/// formation-only.
	/// </summary>
	public bool IsElementChecked()
	{
		bool result;

		if (this.nElement_1 && this.nElement_2 && this.nElement_3 && this.nElement_4)
		{
			result = false;
		}
		else if (!this.nElement_1 && !this.nElement_2 && !this.nElement_3 && !this.nElement_4)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	public bool IsFightTypeChecked()
	{
		bool result;

		if (this.nFightType_1 && this.nFightType_2 && this.nFightType_3)
		{
			result = false;
		}
		else if (!this.nFightType_1 && !this.nFightType_2 && !this.nFightType_3)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	public bool IsUsedChecked()
	{
		return this.nFormationCardOnly;
	}
}
