/*
 * Loops the warning sprite animation from ResourcesManager.spriteWarnings, advancing one frame
 * each time more than 0.1 s has built up through Tick, and wraps back to frame 0.
 */
using UnityEngine;

public class Warning : MonoBehaviour
{
    private const float TIME_PER_FRAME = 0.1f;
    protected SpriteRenderer m_Sprite;
    protected Sprite[] spritesAnimation;

    protected int m_CurrFrame, m_MaxFrame;
    protected float m_Timer;

    void Awake()
    {
        m_Sprite = GetComponent<SpriteRenderer>();
        spritesAnimation = Singleton<ResourcesManager>.Instance.spriteWarnings;

        m_CurrFrame = 0;
        m_MaxFrame = spritesAnimation.Length;
        m_Timer = 0f;

        m_Sprite.sprite = spritesAnimation[m_CurrFrame];
    }

    public void Tick(float dt)
    {
        m_Timer += dt;
        if (m_Timer > TIME_PER_FRAME)
        {
            // The timer resets to 0 instead of subtracting, so leftover time is dropped and at
            // most one frame advances per Tick.
            m_Timer = 0f;
            m_CurrFrame++;
            if (m_CurrFrame >= m_MaxFrame)
            {
                m_CurrFrame = 0;
            }

           m_Sprite.sprite = spritesAnimation[m_CurrFrame];
        }
    }
}
