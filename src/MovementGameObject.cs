/*
 * Scrolls an object sideways without end, wrapping between rangeLimit[0] and rangeLimit[1], and
 * after startTime seconds fires an Animator trigger once.
 */
using UnityEngine;
using System.Collections;

public class MovementGameObject : MonoBehaviour 
{
    public Animator animObject;
    public string triggerName = string.Empty;
    public float[] rangeLimit = new float[2];
    public float speed = 0.2f; 
    public float startTime = 0f;
    public bool isMoveRight;

    private Vector3 m_VectorTrans = new Vector3(1, 0, 0);
    /// <summary>
    /// Holds the start position so a wrap snaps y and z back to their starting values while x jumps
    /// to the opposite limit.
    /// </summary>
    private Vector3 m_Position = new Vector3();

    void Start()
    {
        this.m_Position = this.gameObject.transform.position;
        StartCoroutine(PlayAnim());
    }


    void Update()
    {
        Movement(isMoveRight);
    }

    void Movement(bool isMoveRight)
    {
        float directionMove = isMoveRight ? 1 : -1;
        this.gameObject.transform.Translate(m_VectorTrans * directionMove * speed * Time.deltaTime);

        // Wrap example: with limits -5 and 5, moving left past -5 sends the object to x 5, and
        // moving right past 5 sends it to -5.
        if (this.gameObject.transform.position.x <= rangeLimit[0])
        {
            m_Position.x = rangeLimit[1];
            this.gameObject.transform.position = m_Position;
        }
        else if (this.gameObject.transform.position.x >= rangeLimit[1])
        {
            m_Position.x = rangeLimit[0];
            this.gameObject.transform.position = m_Position;
        }
    }

    IEnumerator PlayAnim()
    {
        // The trigger fires only when an Animator is assigned and triggerName is set; otherwise
        // the coroutine ends at once.
        if (animObject != null && !triggerName.Equals(string.Empty))
        {
            yield return new WaitForSeconds(startTime);
            this.animObject.SetTrigger(triggerName);
        }
    }
}
