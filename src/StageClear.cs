/*
 * Stage-clear cinematic: the player takes no input, entities are cleared on contact, and after a
 * short delay time slows to 0.2 while the player and camera ease into a tilted close-up. After two
 * seconds the stage-clear screen is pushed.
 */
using UnityEngine;



public class StageClear : GameState 
{
    const float FADE_IN_TIME = 2f;

    const float PLAYER_DELAY_MOVE_TIME = 0.3f;

    protected float m_Timer;

    protected Vector3 m_RefPlayerVelocity;
    protected Vector3 m_RefCamVelocity;
    protected float m_RefZoomVelocity;

    protected Vector3 m_TargetPlayerPos;
    protected Quaternion m_TargetPlayerRotation;

    protected Vector3 m_TargetCamPos;
    protected Quaternion m_TargetCamRotation;
    protected float m_TargetCamZoom;

    public override void OnEnter()
    {
        base.OnEnter();
        // Blocks touch input and switches the player to a scripted state so input cannot fight the
        // cinematic moves.
        Player.Instance.DisableTouchTime = 200;
        Player.Instance.CurrState = Player.State.Cinematic;
        m_Timer = 0;

        m_TargetPlayerPos = Vector3.zero;
        m_TargetPlayerRotation = Quaternion.Euler(0f, 0f, 30);

        m_TargetCamPos = new Vector3(0, -0.3f, -10);
        m_TargetCamRotation = Quaternion.Euler(0f, 0f, -30);
        m_TargetCamZoom = 4;

        SoundManager.Instance.StopSfxGunLoop();

        // Makes every Entity remove itself on its next trigger contact instead of fighting.
        Profile.Instance.ClearStage = true;

    }

    public override void Update(float dt)
    {
        base.Update(dt);

        // Divides out the time scale so the timers run in real time after slow motion starts: with
        // timeScale 0.2, a dt of 0.004 becomes 0.02.
        dt = dt * (1 / Time.timeScale);

        switch (m_SubState)
        {
            case SubState.FadeIn:
                m_Timer += dt;

                GameManager.Instance.Tick(dt);
                if (m_Timer > PLAYER_DELAY_MOVE_TIME)
                {
                    // Slow motion starts 0.3 s in; position and rotation then ease toward their
                    // targets each frame by a fraction that grows with dt.
                    Time.timeScale = 0.2f;
                    Player.Instance.fxImmortal.gameObject.SetActive(true);
                    PlayerTrans.position = Vector3.Lerp(PlayerTrans.position, m_TargetPlayerPos,  dt * 5);
                    PlayerTrans.rotation = Quaternion.Slerp(PlayerTrans.rotation, m_TargetPlayerRotation, dt * 7);

                    Cam.transform.position = Vector3.Lerp(Cam.transform.position, m_TargetCamPos, dt * 5);
                    Cam.transform.rotation = Quaternion.Slerp(Cam.transform.rotation, m_TargetCamRotation, dt* 10);
                    // Camera zoom eases to 4 with a 0.1 s smooth time, using the stored velocity
                    // across frames.
                    Cam.Zoom = Mathf.SmoothDamp(Cam.Zoom, m_TargetCamZoom, ref m_RefZoomVelocity, 0.1f);

                }

                if(m_Timer > FADE_IN_TIME)
                {
                   
                    // Pushed after two real seconds; moving to Stay stops both the easing and any
                    // repeat push.
                    UIGame.Instance.PushScreen("StageClear");

                    m_SubState = SubState.Stay;
                }
                break;

            case SubState.Stay:
                
                break;
                

                case SubState.FadeOut:

                    break;
        }
    }
}
