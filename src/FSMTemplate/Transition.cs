namespace FSMTemplate
{
    /// <summary>
    /// Leads to targetState while condition holds.
    /// </summary>
    public class Transition
    {
        public ICondition condition;
        public StateID targetState;

        public Transition(ICondition condition, StateID targetState)
        {
            this.condition = condition;
            this.targetState = targetState;
        }
    }
}
