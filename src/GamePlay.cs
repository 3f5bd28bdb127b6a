/*
 * Main play state: entering it initializes GameManager, and each update ticks the game world.
 */
using UnityEngine;

public class GamePlay : GameState 
{
    public override void OnEnter()
    {
        base.OnEnter();
       
        GameManager.Instance.Init();
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public override void Update(float dt)
    {
        base.Update(dt);

        GameManager.Instance.Tick(dt);
    }

    public override void Pause()
    {
        base.Pause();
    }

    public override void Resume()
    {
        base.Resume();
        // Resets the time scale when play resumes, since states such as StageClear slow time down.
        Time.timeScale = 1;
    }
}
