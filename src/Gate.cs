/*
 * A gate obstacle textured from the current stage. It scrolls like Obstacle, but it is removed
 * sooner, below y -8 instead of -20, and it sends zero damage to the player on contact.
 */
using UnityEngine;

public class Gate : Obstacle
{

    protected SpriteRenderer m_Sprite;

    void Awake ()
    {
        m_Sprite = GetComponent<SpriteRenderer> ();
    }

    public override void Init (Vector3 pos)
    {
        base.Init (pos);
        m_Sprite.sprite = Singleton<ResourcesManager>.Instance.CurrentStageTexture.gate;
        // These lines run after base.Init, so they override the values it just set; if they came
        // first, base.Init would restore -20 and 1000 damage.
        m_DisablePos = -8f;
        transform.position = pos;
        Speed = 0f;
        Damage = 0f;
        PlayerPassed = false;
    }

    public override void Tick (float dt)
    {
        base.Tick (dt);
    }
}
