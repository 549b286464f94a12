using System.Collections.Generic;

namespace FSMTemplate
{
    /// <summary>
    /// FixedUpdate and Update states run and follow their transitions in that loop; an Internal
    /// state is never current, its Enable is the action an internal transition fires.
    /// </summary>
    public enum StateType
    {
        FixedUpdate,
        Internal,
        Update
    }

    /// <summary>
    /// A state not running is Disable: the machine calls Disable when it leaves a state, and Enable
    /// on a Disable state starts it over (Running). The machine never sets Restart.
    /// </summary>
    public enum StateProcess
    {
        Restart,
        Running,
        Disable
    }

    public enum StateID
    {
        FreePlay,
        ChaseBall,
        Defense,
        Jump,
        Kick,
        TakeField,
        SkillShoot
    }

    public class State
    {
        public StateType type;
        public StateProcess process = StateProcess.Disable;
        public string name = string.Empty;
        /// <summary>
        /// Checked in order each step; the first whose condition holds becomes the current state.
        /// </summary>
        public List<Transition> transitions = new List<Transition>();
        /// <summary>
        /// Fired each step their condition holds, without leaving this state.
        /// </summary>
        public List<Transition> internalTransitions = new List<Transition>();

        public State(StateType _type)
        {
            type = _type;
        }

        public State(List<Transition> _transitions, StateType _type) : this(_type)
        {
            if (_transitions != null) {
                transitions = _transitions;
            }
        }

        public State(Transition _transition, StateType _type) : this(_type)
        {
            if (_transition != null) {
                transitions.Add(_transition);
            }
        }

        public virtual void Enable()
        {
            process = StateProcess.Running;
        }

        public virtual void Disable()
        {
            process = StateProcess.Disable;
        }

        public virtual void RunUpdate()
        {
        }

        public virtual void RunFixedUpdate()
        {
        }
    }
}
