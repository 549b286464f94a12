/*
 * Plays a frame-by-frame sprite animation: OnEnable restarts at the first sprite, and Update shows
 * the next sprite each time speedFrame seconds add up, then wraps, holds the last sprite, or
 * deactivates the object.
 */
using UnityEngine;

public class AnimPlay : MonoBehaviour 
{
    public SpriteRenderer spriteRender;
    public Sprite[] listSprite;
    public float speedFrame = 0.05f;
    public bool isLoop;
    public bool isHideOnEnd;

    private int m_IndexCurrent;
    private float timeCurrent;

    void OnEnable()
    {
        m_IndexCurrent = 0;
        timeCurrent = 0;
        spriteRender.sprite = listSprite[m_IndexCurrent];
    }

    void Update()
    {
        timeCurrent += Time.deltaTime;
        if (timeCurrent >= speedFrame)
        {
            // The timer resets to zero instead of subtracting speedFrame, so leftover time is
            // dropped; with speedFrame 0.05 and 0.03 s frames, a switch comes every second frame.
            timeCurrent = 0;
            spriteRender.sprite = listSprite[m_IndexCurrent];
            m_IndexCurrent++;
            if (m_IndexCurrent >= listSprite.Length)
            {
                if (isLoop)  
                    m_IndexCurrent = 0; 
                else
                {
                    // Clamping keeps later ticks showing the last sprite without indexing past the
                    // array.
                    m_IndexCurrent = listSprite.Length - 1;

                    if (isHideOnEnd)
                    {
                        this.gameObject.SetActive(false);
                    }
                    else
                    {
                        return;
                    }
                    
                }
            }
        }
    }
}
