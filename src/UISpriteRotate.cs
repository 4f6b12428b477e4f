/*
 * A sprite that spins about its Z axis while the flag given to InitSpriteRotate is set.
 */
using LitJson;
using UnityEngine;

public class UISpriteRotate : GLUISprite
{
	private float 				m_fRotete;
	private float 				m_fAddRotete;		
	private bool				m_bStartFlag;
		
	protected override void OnAwake()
	{
		base.OnAwake();
		m_fRotete = 0.0f;
	}

	void Update()
	{
		// Rotates by m_fAddRotete degrees every frame, so the spin speed depends on the frame
		// rate.
		if(m_bStartFlag) transform.Rotate(new Vector3(0, 0, m_fAddRotete));
    }


	public void InitSpriteRotate(bool bFlag, float fRoateValue )
	{
		m_bStartFlag = bFlag;
		m_fAddRotete= fRoateValue;
	}
	
	public static UISpriteRotate Create()
	{
		return GLUtil.CreateComponent<UISpriteRotate> ();
	}
}
