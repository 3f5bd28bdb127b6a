/*
 * Contract for a state that is given its owner on entry and exit.
 */
namespace RenveVo.StateMachine
{
    public interface IState<T>
    {
        void OnEnter(T owner);
        void OnExit(T owner);
    }
}
