/*
 * Models a drop entry as an ID plus an ordered list of detail rows, each a type and an ID.
 * ClearData empties the existing list in place rather than replacing it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SPEC_DROP
{
	public int nDropID;
	public List<SPEC_DROP_DETAIL> listDropDetail;

	public SPEC_DROP()
	{
		listDropDetail = new List<SPEC_DROP_DETAIL>();
		ClearData();
	}

    public void ClearData()
    {
        nDropID = 0;
        listDropDetail.Clear();
	}

	/// <summary>
	/// Appends at the end without checking for duplicates.
	/// </summary>
	public void AddDetail(SPEC_DROP_DETAIL tDropDetail)
	{
		listDropDetail.Add(tDropDetail);
	}
}


public class SPEC_DROP_DETAIL
{
    public int nDropDetailType;
	public int nDropDetailID;

	public SPEC_DROP_DETAIL()
	{
		ClearData();
	}

    public void ClearData()
    {
        nDropDetailType = 0;
		nDropDetailID = 0;
	}
}
