/*
 * Shows a row of up to five star sprites, all created hidden in OnAwake, and initLayer reveals the
 * first given number of them and widens the layer to fit.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILayerHeroStar : GLUILayer
{
	// Content
	public const int kContentWidth = 60;
	public const int kContentHeight = 60;
	private List<GLUISprite> listsprStar = new List<GLUISprite>();
	
	/**
	 * Constructor
	 */
	public UILayerHeroStar() : base()
	{
		
	}
	
	protected override void OnAwake()
	{
		base.OnAwake();
		
		SetContentSize(60, 60);
		for(int i = 0; i < 5 ; i ++){
			GLUISprite sprStar = GLUISprite.Create();
            sprStar.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_star");
			sprStar.SetPosition(i * 40, 0);
			// Each star is scaled to 60 by 60 but placed 40 apart, so neighbours overlap by 20.
			sprStar.SetScale(60 / sprStar.contentSize.x, 60 / sprStar.contentSize.y);
			AddChild(sprStar);
			sprStar.visible = false;
			listsprStar.Add(sprStar);
		}		
	}
	
	public void initLayer(int nStartCount)
	{
		if(nStartCount > 1)
		{
			// Width reaches the right edge of the last shown star: 3 stars give 60 + 2 * 40 = 140.
			SetContentSize(60 + (nStartCount - 1) * 40, 60);
		}
		// Counts outside 0 to 5 leave visibility unchanged.
		if(nStartCount >= 0 && nStartCount <= 5){
			for(int i = 0; i < 5 ; i ++){			
				if(i>=nStartCount){					
					listsprStar[i].visible = false;
				}else
				{
					listsprStar[i].visible = true;
				}
			}	
		}
	}
	
	public static UILayerHeroStar Create()
	{
		return GLUtil.CreateComponent<UILayerHeroStar>();
	}
	
}
