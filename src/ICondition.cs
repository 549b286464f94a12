/// <summary>
/// A test the CPU's state machine asks each step: a transition is taken while it holds.
/// </summary>
public interface ICondition
{
    bool Check();
}

/// <summary>
/// Holds when neither of its two conditions holds: the chase condition is built this way from the
/// free-play and defense conditions. A missing extraFalseCondition counts as false.
/// </summary>
public class RevertCondition : ICondition
{
    public ICondition conditionForRevert;
    public ICondition extraFalseCondition;

    public RevertCondition()
    {
    }

    public RevertCondition(ICondition conditionForRevert, ICondition extraFalseCondition = null)
    {
        this.conditionForRevert = conditionForRevert;
        this.extraFalseCondition = extraFalseCondition;
    }

    public bool Check()
    {
        if (extraFalseCondition != null && extraFalseCondition.Check()) {
            return false;
        }
        return !conditionForRevert.Check();
    }
}
