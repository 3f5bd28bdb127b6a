/*
 * Game state entered when the player loses: it pauses GameManager, raises the rate-us and rewards
 * counters, and after a one-second fade pushes either a revive or a game-over screen.
 */
using UnityEngine;

public class GameOver : GameState 
{
    const float FADE_IN_TIME = 1f;

    float m_Timer;

    public override void OnEnter()
    {
        base.OnEnter();

        m_Timer = 0;
  
        GameManager.Instance.IsPause = true;

        DataManager.rateUsCount++;

        DataManager.rewardsShowCount++;
    }

    public override void Update(float dt)
    {
        base.Update(dt);

        switch(m_SubState)
        {
            case SubState.FadeIn:
                m_Timer += dt;

                // GameManager is still ticked during the fade, so the scene keeps moving before
                // the screen appears.
                GameManager.Instance.Tick(dt);

                if(m_Timer > FADE_IN_TIME)
                {
                    if(GameManager.Instance.CanRevive())
                        UIGame.Instance.PushScreen("Revive");
                    else
                        UIGame.Instance.PushScreen("GameOver");

                    // Moving to Stay ensures the screen is pushed only once.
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
