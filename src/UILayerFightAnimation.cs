/*
 * Plays a four-step 1920x1080 intro animation with six sprites, driven by tick time.
 * InitFightAnimation shows the layer, sets the end flag to 1 and schedules step 1 to run
 * immediately. Each frame, Update waits until GetTickTime reaches n64StartTime and then runs one
 * step, which sets the next step and its start time. Step 1 lays out four sprites, step 2 slides
 * sprites 1 and 2 in, step 3 slides them apart, and step 4 hides the layer and sets the flag to 2,
 * which GetFinalAnimationFlag reports.
 */
using UnityEngine;

public class UILayerFightAnimation : GLUILayer
{
    private GLUISprite m_sprAniFight1;
    private GLUISprite m_sprAniFight2;
    private GLUISprite m_sprAniFight3;
    private GLUISprite m_sprAniFight4;
    private GLUISprite m_sprAniFight5;
    private GLUISprite m_sprAniFight6;

    /// <summary>
    /// End flag: InitFightAnimation sets it to 1 and step 4 sets it to 2, while setEndAni lets
    /// callers overwrite it.
    /// </summary>
    private int m_nEndAni;

    // main instance
    private int nSceneNumber;
    private long n64StartTime;

    public int GetFinalAnimationFlag()
    {
        return m_nEndAni;
    }

    public void setEndAni(int nFlag)
    {
        m_nEndAni = nFlag;
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        nSceneNumber = 0;
        n64StartTime = 0;

        SetContentSize(1920f, 1080f);

        if (null == m_sprAniFight6)
        {
            m_sprAniFight6 = GLUISprite.Create();
            m_sprAniFight6.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "sprite_ani_fight_6");
            AddChild(m_sprAniFight6);
        }
        if (null == m_sprAniFight5)
        {
            m_sprAniFight5 = GLUISprite.Create();
            m_sprAniFight5.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "sprite_ani_fight_5");
            AddChild(m_sprAniFight5);
        }
        if (null == m_sprAniFight4)
        {
            m_sprAniFight4 = GLUISprite.Create();
            m_sprAniFight4.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "sprite_ani_fight_4");
            AddChild(m_sprAniFight4);
        }
        if (null == m_sprAniFight3)
        {
            m_sprAniFight3 = GLUISprite.Create();
            m_sprAniFight3.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "sprite_ani_fight_3");
            AddChild(m_sprAniFight3);
        }
        if (null == m_sprAniFight2)
        {
            m_sprAniFight2 = GLUISprite.Create();
            // Sprites 1 and 2 are centre-anchored unlike the others, so the positions and move
            // targets below refer to their centres.
            m_sprAniFight2.SetAnchor(0.5f, 0.5f);
            m_sprAniFight2.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "sprite_ani_fight_2");
            AddChild(m_sprAniFight2);
        }
        if (null == m_sprAniFight1)
        {
            m_sprAniFight1 = GLUISprite.Create();
            m_sprAniFight1.SetAnchor(0.5f, 0.5f);
            m_sprAniFight1.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "sprite_ani_fight_1");
            AddChild(m_sprAniFight1);
        }
    }

    private void Update()
    {
        if (0 == nSceneNumber)
        {
            return;
        }

        // The step does not run until the tick time reaches the scheduled start time.
        if (n64StartTime > MainApp.instance.GamePlayer.GetTickTime())
        {
            return;
        }

        if (1 == nSceneNumber)
        {
            // Each sprite is stretched to a fixed size regardless of its frame; for example,
            // sprite 3 becomes 1000x682 with its corner at (250, 220).
            m_sprAniFight3.SetScale(1000f / m_sprAniFight3.contentSize.x, 682f / m_sprAniFight3.contentSize.y);
            m_sprAniFight3.SetPosition(250f, 220f);

            m_sprAniFight6.SetScale(1310f / m_sprAniFight6.contentSize.x, 900f / m_sprAniFight6.contentSize.y);
            m_sprAniFight6.SetPosition(120f, 120f);

            m_sprAniFight4.SetScale(680f / m_sprAniFight4.contentSize.x, 420f / m_sprAniFight4.contentSize.y);
            m_sprAniFight4.SetPosition(690f, 510f);

            m_sprAniFight5.SetScale(600f / m_sprAniFight5.contentSize.x, 380f / m_sprAniFight5.contentSize.y);
            m_sprAniFight5.SetPosition(540f, 250f);

            m_sprAniFight1.visible = false;
            m_sprAniFight2.visible = false;
            m_sprAniFight3.visible = true;
            m_sprAniFight4.visible = true;
            m_sprAniFight5.visible = true;
            m_sprAniFight6.visible = true;

            nSceneNumber = 2;
            // Step 2 is scheduled 1000 × 8000 = 8,000,000 ticks after this step.
            n64StartTime = MainApp.instance.GamePlayer.GetTickTime() + (1000L * 8000);
        }
        else if (2 == nSceneNumber)
        {
            m_sprAniFight1.visible = true;
            m_sprAniFight2.visible = true;
            m_sprAniFight3.visible = false;
            m_sprAniFight4.visible = true;
            m_sprAniFight5.visible = true;
            m_sprAniFight6.visible = false;

            // Sprites 4 and 5 are dimmed to half opacity here, and step 3 restores full opacity so
            // a later run starts opaque.
            m_sprAniFight4.nodeOpacity = 0.5f;
            m_sprAniFight5.nodeOpacity = 0.5f;

            // Both sprites are stretched to 3070x920, then start at (3240, 1310) and (−1350, −160)
            // and slide over 0.3 seconds to (2170, 980) and (−360, 140).
            m_sprAniFight1.SetPosition(3240f, 1310f);
            m_sprAniFight1.SetScale(3070f / m_sprAniFight1.contentSize.x, 920f / m_sprAniFight1.contentSize.y);
            m_sprAniFight2.SetPosition(-1350f, -160f);
            m_sprAniFight2.SetScale(3070f / m_sprAniFight2.contentSize.x, 920f / m_sprAniFight2.contentSize.y);

            GLMoveTo action1 = new GLMoveTo();
            action1 = GLMoveTo.Create(m_sprAniFight1, 0.3f, new Vector2(2170f, 980f));
            // The move actions run on this layer but target the sprites passed to GLMoveTo.Create.
            this.RunAction(action1);

            GLMoveTo action2 = new GLMoveTo();
            action2 = GLMoveTo.Create(m_sprAniFight2, 0.3f, new Vector2(-360f, 140f));
            this.RunAction(action2);

            nSceneNumber = 3;
            n64StartTime = MainApp.instance.GamePlayer.GetTickTime() + (1000L * 3000);

        }
        else if (3 == nSceneNumber)
        {
            m_sprAniFight1.visible = true;
            m_sprAniFight2.visible = true;
            m_sprAniFight3.visible = false;
            m_sprAniFight4.visible = false;
            m_sprAniFight5.visible = false;
            m_sprAniFight6.visible = false;

            m_sprAniFight4.nodeOpacity = 1f;
            m_sprAniFight5.nodeOpacity = 1f;
            
            GLMoveTo action1 = new GLMoveTo();
            // Each sprite continues past the other in 0.15 seconds, sprite 1 to (−860, −40) and
            // sprite 2 to (2800, 1120).
            action1 = GLMoveTo.Create(m_sprAniFight1, 0.15f, new Vector2(-860f, -40f));
            this.RunAction(action1);

            GLMoveTo action2 = new GLMoveTo();
            action2 = GLMoveTo.Create(m_sprAniFight2, 0.15f, new Vector2(2800f, 1120f));
            this.RunAction(action2);

            n64StartTime = MainApp.instance.GamePlayer.GetTickTime() + (1000L * 5000);
            nSceneNumber = 4;

        }
        else if (4 == nSceneNumber)
        {
            // nSceneNumber stays 4, so this branch repeats every frame until InitFightAnimation
            // restarts the animation, reapplying the hidden state and flag 2 each time.
            this.visible = false;
            m_nEndAni = 2;

        }

    }

    public void InitFightAnimation()
    {
        this.visible = true;
        m_nEndAni = 1;
        // The start time is set to the current tick so step 1 runs on the next Update.
        n64StartTime = MainApp.instance.GamePlayer.GetTickTime(); 
        nSceneNumber = 1;

        AudioManager.instance.PlaySfx("ui_stage_start_1");        

    }

    // static method
    public static UILayerFightAnimation Create()
    {
        return GLUtil.CreateComponent<UILayerFightAnimation>();
    }
}
