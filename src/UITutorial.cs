/*
 * Shows one tutorial step described by a SPEC_TUTORIAL: up to eight images, an optional typing
 * text box, up to three looping frame animations, effects, a sound and a transparent touch button.
 * Many spec numbers pack two values as first times 10000 plus second, so 9600540 means 960 and
 * 540. The step ends in one of two ways: if nNextStepType is non-zero, a touch closes the popup
 * once a delay has passed; otherwise it closes by itself after the delay. Update polls the tick
 * clock for both cases, and OnApplicationPause moves the auto-close deadline forward by the time
 * spent paused.
 */
using System;
using UnityEngine;

public class UITutorial : GLUIPopup
{
	public const int kContentWidth = 1920;

	public const int kContentHeight = 1080;

	private UILayerTutorialText m_layerTextBox;

	private int m_nEndTime;

	private GLUILayer[] m_layerReward;

	private int m_nLineViewCount;

	private GLUISprite[] m_sprImage;

	private GLUIButton m_btnTouch;

	private GLSpriteAnimation[] m_animation;

	private GLSpriteAnimate[] m_ani;

	private GLUISprite[] m_sprAnimation;

	private GLSpriteAnimation m_Touchanimation;

	private GLSpriteAnimate m_Touchani;

	private GLUISprite m_sprTouchsprAnimation;

	/// <summary>
	/// A tick deadline after which a touch closes the step; 0 means no delay is pending.
	/// </summary>
	private long m_n64TouchAbleTime;

	/// <summary>
	/// A tick deadline for closing without a touch; 0 means this step uses touch-to-close instead.
	/// </summary>
	private long m_n64AutoCloseTime;

	private SPEC_TUTORIAL m_specTutorial;

	private long m_n64PauseTick;

	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize(1920f, 1080f);
		m_n64TouchAbleTime = 0L;
		m_n64AutoCloseTime = 0L;
		m_n64PauseTick = 0L;
		// These sizes cap a step at eight images and three animations; InitTutorial indexes the
		// spec arrays against them.
		m_sprImage = new GLUISprite[8];
		m_animation = new GLSpriteAnimation[3];
		m_ani = new GLSpriteAnimate[3];
		m_sprAnimation = new GLUISprite[3];
	}

	public void Update()
	{
		// Once the touch delay has passed in touch mode, reveals the touch hint sprite that
		// InitTutorial created hidden.
		if (MainApp.instance.GamePlayer.GetTickTime() > m_n64TouchAbleTime && m_n64AutoCloseTime == 0)
		{
			if (m_btnTouch == null)
			{
				return;
			}
			if ((bool)m_sprTouchsprAnimation && !m_sprTouchsprAnimation.visible)
			{
				m_sprTouchsprAnimation.visible = true;
			}
		}
		else if (MainApp.instance.GamePlayer.GetTickTime() > m_n64AutoCloseTime && m_n64AutoCloseTime != 0)
		{
			// Only runs in auto-close mode, once the tick clock passes the deadline.
			OnClose();
		}
	}

	public SPEC_TUTORIAL GetSpecTutorial()
	{
		return m_specTutorial;
	}

	/// <summary>
	/// Builds the step from the spec; sprites and animations are created only for slots that are
	/// still null, so a repeat call reuses them and starts new animate actions.
	/// </summary>
	public void InitTutorial(SPEC_TUTORIAL specTutorial)
	{
		if (specTutorial == null)
		{
			Debug.Log("InitTutorial spec is NULL ");
			return;
		}
		m_specTutorial = specTutorial;
		for (int i = 0; i < m_sprImage.Length; i++)
		{
			// An image name of "0" or empty marks an unused slot; strImageName must have at least
			// eight entries because the loop runs over m_sprImage.
			if (!(specTutorial.strImageName[i] == "0") && !(specTutorial.strImageName[i] == string.Empty))
			{
				if (m_sprImage[i] == null)
				{
					m_sprImage[i] = GLUISprite.Create();
					AddChild(m_sprImage[i]);
				}
				m_sprImage[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData($"SC{specTutorial.strImageFolder[i]}"), specTutorial.strImageName[i]);
				if (specTutorial.nImagePosition[i] > 0)
				{
					// Integer division then modulo unpacks x and y, so 9600540 places the image at
					// 960, 540; a value of 0 or less keeps the default position.
					m_sprImage[i].SetPosition((float)(specTutorial.nImagePosition[i] / 10000), specTutorial.nImagePosition[i] % 10000);
				}
				if (specTutorial.nImageSize[i] > 0)
				{
					// nImageSize packs the target width and height in the same way, so 4000300
					// scales the frame to 400 by 300.
					m_sprImage[i].SetScale((float)(specTutorial.nImageSize[i] / 10000) / m_sprImage[i].contentSize.x, (float)(specTutorial.nImageSize[i] % 10000) / m_sprImage[i].contentSize.y);
				}
			}
		}
		if (specTutorial.nTextBoxType > 0)
		{
			m_layerTextBox = UILayerTutorialText.Create();
			m_layerTextBox.InitTutorialText(specTutorial.nTextBoxType, specTutorial.strTutorialTextID, specTutorial.nTextSize, specTutorial.nTextBoxPosition, specTutorial.strTextColor, specTutorial.nTextAnchor, specTutorial.nTextAlign, specTutorial.nTextSpeed);
			AddChild(m_layerTextBox);
		}
		// Runs over the spec's array but writes into three-slot arrays, so the spec must list no
		// more than three animations; a count of 0 or less skips the slot.
		for (int j = 0; j < specTutorial.nAnimationCount.Length; j++)
		{
			if (specTutorial.nAnimationCount[j] <= 0)
			{
				continue;
			}
			if (m_sprAnimation[j] == null)
			{
				m_sprAnimation[j] = GLUISprite.Create();
				if (specTutorial.nAnimationPosition[j] > 0)
				{
					m_sprAnimation[j].SetPosition((float)(specTutorial.nAnimationPosition[j] / 10000), specTutorial.nAnimationPosition[j] % 10000);
				}
				if (specTutorial.n64AnimationSize[j] > 0)
				{
					// This size uses 100000 as the divider and thousandths as units; 200001500
					// gives an x scale of about 2 and a y scale of 1.5.
					m_sprAnimation[j].SetScale((float)specTutorial.n64AnimationSize[j] / 100000f / 1000f, (float)specTutorial.n64AnimationSize[j] % 100000f / 1000f);
				}
				m_sprAnimation[j].visible = true;
				AddChild(m_sprAnimation[j]);
			}
			if (m_animation[j] == null)
			{
				m_animation[j] = new GLSpriteAnimation();
				m_animation[j].loopCount = 0;
				if (specTutorial.nAnimationFps[j] <= 0)
				{
					// Falls back to 6 frames per second when the spec gives 0 or less.
					m_animation[j].fps = 6f;
				}
				else
				{
					m_animation[j].fps = specTutorial.nAnimationFps[j];
				}
				for (int k = 0; k < specTutorial.nAnimationCount[j]; k++)
				{
					// Frames are numbered from 1, so a count of 3 loads name_1, name_2 and name_3.
					GLSpriteFrame frame = new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData($"SC{specTutorial.strAnimationFolder[j]}"), $"{specTutorial.strAnimationName[j]}_{k + 1}");
					m_animation[j].AddFrame(frame);
				}
			}
			m_ani[j] = GLSpriteAnimate.Create(m_sprAnimation[j], m_animation[j]);
			RunAction(m_ani[j]);
		}
		if (specTutorial.nNextStepType != 0)
		{
			// A name of "0" means the step has no touch hint, although touch still works after the
			// delay.
			if (specTutorial.strTouchAniSpriteName != "0")
			{
				if (m_sprTouchsprAnimation == null)
				{
					m_sprTouchsprAnimation = GLUISprite.Create();
					m_sprTouchsprAnimation.SetPosition(specTutorial.nTouchAniPosition / 10000, specTutorial.nTouchAniPosition % 10000);
					// Kept hidden until Update finds the touch delay has passed.
					m_sprTouchsprAnimation.visible = false;
					m_sprTouchsprAnimation.SetScale(2f, 2f);
					AddChild(m_sprTouchsprAnimation);
				}
				if (m_Touchanimation == null)
				{
					m_Touchanimation = new GLSpriteAnimation();
					m_Touchanimation.fps = specTutorial.nTouchAniFps;
					m_Touchanimation.loopCount = 0;
					for (int l = 0; l < specTutorial.nTouchAniCount; l++)
					{
						m_Touchanimation.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData($"SC{specTutorial.strTouchAniSpriteFolder}"), $"{specTutorial.strTouchAniSpriteName}_{l + 1}"));
					}
				}
				m_Touchani = GLSpriteAnimate.Create(m_sprTouchsprAnimation, m_Touchanimation);
				RunAction(m_Touchani);
			}
			// nNextStepDelay is multiplied by 10000 to convert it into GetTickTime units.
			// Touch closes the popup only after this time, with or without a touch hint.
			m_n64TouchAbleTime = specTutorial.nNextStepDelay * 10000 + MainApp.instance.GamePlayer.GetTickTime();
		}
		else
		{
			m_n64AutoCloseTime = specTutorial.nNextStepDelay * 10000 + MainApp.instance.GamePlayer.GetTickTime();
		}
		for (int m = 0; m < specTutorial.strEffectName.Length; m++)
		{
			if (!(specTutorial.strEffectName[m] == "0"))
			{
				bool isLoop = false;
				// Only a loop count of exactly 1 makes the effect loop.
				if (specTutorial.nEffectLoopCount[m] == 1)
				{
					isLoop = true;
				}
				if (specTutorial.nEfeectPosition[m] > 0)
				{
					Singleton<DGFXManager>.Instance.PlayLoopFX(specTutorial.strEffectName[m], new Vector2(specTutorial.nEfeectPosition[m] / 10000, specTutorial.nEfeectPosition[m] % 10000), isLoop);
				}
				else
				{
					// Effects without a position play once at the centre of the 1920 by 1080
					// canvas.
					Singleton<DGFXManager>.Instance.PlayLoopFX(specTutorial.strEffectName[m], new Vector2(960f, 540f), isLoop: false);
				}
			}
		}
		if (specTutorial.strSound != "0")
		{
			AudioManager.instance.PlaySfx(specTutorial.strSound);
		}
		// The button is created once and covers the whole screen unless nTouchSize and
		// nTouchPosition give a packed size and position.
		if (m_btnTouch == null)
		{
			m_btnTouch = GLUIButton.Create();
			m_btnTouch.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency");
			m_btnTouch.Clicked += OnTouchClicked;
			AddChild(m_btnTouch);
			if (specTutorial.nTouchSize > 0)
			{
				m_btnTouch.SetContentSize(specTutorial.nTouchSize / 10000, specTutorial.nTouchSize % 10000);
			}
			else
			{
				m_btnTouch.SetContentSize(1920f, 1080f);
			}
			if (specTutorial.nTouchPosition > 0)
			{
				m_btnTouch.SetPosition(specTutorial.nTouchPosition / 10000, specTutorial.nTouchPosition % 10000);
			}
		}
	}

	private void OnTouchClicked(object sender, EventArgs e)
	{
		// Same ready check as Update: in touch mode after the delay, a touch closes the step.
		if (MainApp.instance.GamePlayer.GetTickTime() > m_n64TouchAbleTime && m_n64AutoCloseTime == 0)
		{
			OnClose();
			return;
		}
		// An early touch clears the delay, so the next touch closes the step, and finishes any
		// text that is still typing; in auto-close mode a touch only finishes the typing.
		m_n64TouchAbleTime = 0L;
		if (m_layerTextBox != null)
		{
			m_layerTextBox.OnEndTyping();
		}
	}

	/// <summary>
	/// Looped effects are tracked by name, so each one started for this step is deleted before the
	/// popup closes.
	/// </summary>
	private void OnClose()
	{
		if (m_specTutorial != null)
		{
			for (int i = 0; i < m_specTutorial.strEffectName.Length; i++)
			{
				if (!(m_specTutorial.strEffectName[i] == "0"))
				{
					Singleton<DGFXManager>.Instance.DeleteLoopFX(m_specTutorial.strEffectName[i]);
				}
			}
		}
		Close(10);
	}

	/// <summary>
	/// Only the auto-close deadline is shifted by the paused time; m_n64TouchAbleTime is left as it
	/// is.
	/// </summary>
	public void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			m_n64PauseTick = MainApp.instance.GamePlayer.GetTickTime();
		}
		else if (m_n64AutoCloseTime != 0)
		{
			long pausedTicks = MainApp.instance.GamePlayer.GetTickTime() - m_n64PauseTick;
			m_n64AutoCloseTime += pausedTicks;
		}
		Debug.Log("OnApplicationPause " + pauseStatus);
	}

	public static UITutorial Create()
	{
		return GLUtil.CreateComponent<UITutorial>();
	}
}
