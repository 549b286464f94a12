/*
 * Keeps a second goal object locked to this one: Start records posGoal2's offset, and Update
 * reapplies it with matching local rotation. ActionGoalScale shows the small effect, tweens both
 * goals' Y scale over one second, then tweens them back to 1 after timeAction seconds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GoalPos : MonoBehaviour 
{
    public EnumsManager.FieldPlay fieldGoal;
    public GameObject effectGoalLarge;
    public GameObject effectGoalSmall;
    public Transform posGoal2;

    private Vector3 deltaGoal2;
    private IEnumerator m_IEGoalEndSkill;
    
    void Start()
    {
        deltaGoal2 = posGoal2.position - transform.position;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }
    
    public void ActionGoalLarge()
    {
        effectGoalLarge.SetActive(true);
    }

    public void ActionGoalScale(float scaleGoal1, float scaleGoal2, float timeAction)
    {
        effectGoalSmall.SetActive(true);

        transform.DOScaleY(scaleGoal1, 1f);
        posGoal2.DOScaleY(scaleGoal2, 1f);

        // Stopping the earlier timer means only the latest call restores the scale, so a second
        // call mid-effect extends it.
        if (m_IEGoalEndSkill != null)
        {
            StopCoroutine(m_IEGoalEndSkill);
        }

        m_IEGoalEndSkill = IEEndSkillGoal(timeAction);
        StartCoroutine(m_IEGoalEndSkill);
    }

	void Update () 
    {
        if (deltaGoal2 != Vector3.zero)
        {
            posGoal2.position = transform.position + deltaGoal2;
            posGoal2.localRotation = transform.localRotation;
        }
	}

    IEnumerator IEEndSkillGoal(float time)
    {
        yield return new WaitForSeconds(time);
        
        transform.DOScaleY(1f, 1f);
        posGoal2.DOScaleY(1f, 1f);
    }
}
