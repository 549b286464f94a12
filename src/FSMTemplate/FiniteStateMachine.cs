using System.Collections.Generic;
using UnityEngine;

namespace FSMTemplate
{
    /// <summary>
    /// A character driven by states: each step the first transition of the current state whose
    /// condition holds changes the state, then the current state runs and its internal transitions
    /// fire their states' actions. The first non-internal state added starts. A frozen character
    /// runs nothing.
    /// </summary>
    public class FiniteStateMachine : CharacterControl
    {
        public Dictionary<StateID, State> stateDic = new Dictionary<StateID, State>();

        protected State m_CurrentState;

        protected virtual void Update()
        {
            RunStep(StateType.Update);
        }

        protected virtual void FixedUpdate()
        {
            RunStep(StateType.FixedUpdate);
        }

        void RunStep(StateType loop)
        {
            if (m_CurrentState == null && !EnterFirstState()) return;
            if (isProgressSkillFreeze) return;

            if (m_CurrentState.type == loop) {
                foreach (Transition transition in m_CurrentState.transitions) {
                    if (transition.condition.Check()) {
                        ChangeState(transition.targetState);
                        break;
                    }
                }
            }

            if (loop == StateType.Update) {
                m_CurrentState.RunUpdate();
            }
            else {
                m_CurrentState.RunFixedUpdate();
            }
            if (m_CurrentState.type != loop) return;

            // Actions such as jump, kick or a skill only fire during live play.
            GameController game = Singleton<GameController>.s_Instance;
            if (game == null || game.gameState != GameState.Start || game.isWaitNewSet) return;
            foreach (Transition transition in m_CurrentState.internalTransitions) {
                State state;
                if (transition.condition.Check() && stateDic.TryGetValue(transition.targetState, out state)) {
                    state.Enable();
                }
            }
        }

        bool EnterFirstState()
        {
            foreach (KeyValuePair<StateID, State> pair in stateDic) {
                if (pair.Value.type != StateType.Internal) {
                    m_CurrentState = pair.Value;
                    m_CurrentState.Enable();
                    return true;
                }
            }
            return false;
        }

        public void ChangeState(StateID id)
        {
            State next;
            if (!stateDic.TryGetValue(id, out next)) {
                Debug.LogWarning("no state " + id);
                return;
            }
            if (next == m_CurrentState) return;

            if (m_CurrentState != null) {
                m_CurrentState.Disable();
            }
            m_CurrentState = next;
            m_CurrentState.Enable();
        }
    }
}
