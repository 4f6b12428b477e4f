/*
 * A floating skill-name caption: a white outlined label over a background sprite sized to the
 * text. It removes and destroys itself once the player's tick time passes the deadline set by
 * InitSkillText.
 */
using LitJson;
using System.IO;
using UnityEngine;

public class UISkillText : GLUILayer
{
	private long m_n64NextTime;
	public GLUILabel m_labelSkill;
	GLUISprite 	m_sprBG;

	protected override void OnAwake()
	{
		base.OnAwake();

		m_n64NextTime = 0;


		if(m_sprBG == null)
		{
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_skill_name");
			m_sprBG.SetPosition(0, -10);
			this.AddChild(m_sprBG);
		}

		if(m_labelSkill == null)
		{
			m_labelSkill = GLUILabel.Create();
			m_labelSkill.isOutline = true;
			m_labelSkill.outlineOffset = 2;
			m_labelSkill.outlineColor = DGUTIL.ToColor("000000");
			m_labelSkill.color = DGUTIL.ToColor("ffffff");
			m_labelSkill.SetPosition( 30 ,20);			
			m_labelSkill.fontSize = 50;
			this.AddChild( m_labelSkill );
		}
	}

	void Update()
	{
		// The deadline starts at 0, so InitSkillText must be called with non-empty text before the
		// first Update, or the caption removes itself at once.
		if(m_n64NextTime < MainApp.instance.GamePlayer.GetTickTime())
		{
            RemoveLabel();
        }
    }
	
    void RemoveLabel()
	{
		// Detaches from the parent before destroying, so the parent no longer holds this caption.
		this.parent.RemoveChild(this, true);

		this.Destroy();
    }

	public void InitSkillText(string strText, int nRemoveTime)
	{
		if(strText != string.Empty)
		{
			m_labelSkill.text = strText;
			// nRemoveTime is multiplied by 10000 into GetTickTime units; for example, 150 moves
			// the deadline 1,500,000 ticks ahead.
			m_n64NextTime = MainApp.instance.GamePlayer.GetTickTime() + (nRemoveTime * 10000);
			// Background width tracks the label width plus 40 pixels; the height is fixed at 110.
			m_sprBG.SetScale((m_labelSkill.contentSize.x+ 40) / m_sprBG.contentSize.x , 110 / m_sprBG.contentSize.y );
		}
	}

	
	public static UISkillText Create()
	{
		return GLUtil.CreateComponent<UISkillText> ();
	}
	
}
