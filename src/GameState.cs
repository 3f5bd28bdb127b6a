/*
 * A minimal state system: GameState is the base for screens such as play, game over and stage
 * clear, each with FadeIn, Stay and FadeOut substates. GameStateMachine keeps states on a stack
 * and updates only the top one. Changing a state replaces the top, while pushing pauses the top
 * and stacks the new one, which popping undoes.
 */
using UnityEngine;
using System.Collections;

public class GameState
{
    public enum SubState
    {
        FadeIn = 0,
        Stay = 1,
        FadeOut = 2,
    }
    
    public GameStateMachine Owner { get; set; }

    protected SubState m_SubState;

    protected bool m_IsPaused;

    public Transform PlayerTrans
    {
        get { return Player.Instance.transform; }
    }

    public CameraMovement Cam
    {
        get { return GameManager.Instance.cameraMovement; }
    }

    public virtual void Init()
    {
    }

    public virtual void Cleanup()
    {
    }

    public virtual void Pause()
    {
    }

    public virtual void Resume()
    {
    }

    public void ChangeState(GameStateMachine game, GameState state)
    {
        game.ChangeState(state);
    }

    /// <summary>
    /// Goes through Owner, which is set only by PushState, so a state must have been pushed before
    /// it can call this.
    /// </summary>
    public void ChangeState(GameState state)
    {
        Owner.ChangeState(state);
    }

    public virtual void OnEnter()
    {
        m_SubState = SubState.FadeIn;
    }

    public virtual void OnExit()
    {
    }

    public virtual void Update(float dt)
    {
    }
}

public class GameStateMachine
{
    public System.Collections.Generic.Stack<GameState> states;

    public GameStateMachine()
    {
        states = new System.Collections.Generic.Stack<GameState>();
    }

    /// <summary>
    /// Exits and removes the current top before entering the new one; other stacked states below
    /// stay paused. Unlike PushState, Owner is not assigned here.
    /// </summary>
    public void ChangeState(GameState state)
    {
        if (states.Count > 0)
        {
            states.Peek().OnExit();
            states.Pop();
        }

        states.Push(state);

        state.OnEnter();
    }

    public void PushState(GameState state)
    {
        if (states.Count > 0)
        {
            states.Peek().Pause();
        }

        state.Owner = this;

        states.Push(state);

        state.OnEnter();
    }

    /// <summary>
    /// Peek on the now-top state throws InvalidOperationException if the popped state was the only
    /// one.
    /// </summary>
    public GameState PopState()
    {
        GameState state = states.Pop();
        state.OnExit();

        states.Peek().Resume();

        return state;
    }

    public void Update(float dt)
    {
        states.Peek().Update(dt);
    }

}
