/*
 * Plays the goal celebration each time the panel is enabled. Fireworks are taken from the pool at
 * each anchor with a random offset and switched off after a delay. Meanwhile the goal image scales
 * up with a spin, holds, and shrinks, and then the panel closes itself. With the default values
 * the sequence lasts m_TimeDelay plus m_TimeAnim, which is 1.3 seconds.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelEffect : UIController
{
    /// <summary>
    /// One firework is spawned per anchor on each call.
    /// </summary>
    public Transform[] effectsPosition;

    public GameObject imageGoal;

    Vector3 m_RandomPos;

    float m_OffsetPos = 2f;

    float m_WaitTimeDisable = 2;

    Vector3 m_EulerRotation = new Vector3(0, 0, -360);

    float m_TimeAnim = 0.3f;

    float m_TimeDelay = 1;

    private void OnEnable()
    {
        StartCoroutine(EffectOfGoal());
    }

    public void ShowEffect()
    {
        for (int i = 0; i < effectsPosition.Length; i++)
        {
            GameObject fireworkEffect = TSingleton<PoolManager>.Instance.GetFreeObject(PoolObjectType.FireWorkEffect, effectsPosition[i].position + MakeRandomOffsetPosition(), true, true);
            // Each firework is switched off after m_WaitTimeDisable seconds, two by default; no
            // other reference to it is kept.
            StartCoroutine(DisableEffect(m_WaitTimeDisable, fireworkEffect));
        }
    }

    IEnumerator EffectOfGoal()
    {
        ShowEffect();

        imageGoal.transform.localScale = Vector3.zero;

        // The spin starts when the scale tween begins playing, so both run for m_TimeAnim and end
        // together.
        imageGoal.transform.DOScale(Vector3.one, m_TimeAnim).OnPlay(() =>
        {
            imageGoal.transform.localEulerAngles = Vector3.one;

            // FastBeyond360 turns the -360 z target into a full turn instead of no movement.
            imageGoal.transform.DOLocalRotate(m_EulerRotation, m_TimeAnim, RotateMode.FastBeyond360);
        });

        yield return new WaitForSeconds(m_TimeDelay);

        imageGoal.transform.DOScale(Vector3.zero, m_TimeAnim);
        yield return new WaitForSeconds(m_TimeAnim);
        ClosePanel();
    }

    Vector3 MakeRandomOffsetPosition()
    {
        // The offset is in x and y only, each within plus or minus m_OffsetPos, which is two
        // units.
        m_RandomPos = new Vector3(Random.Range(-m_OffsetPos, m_OffsetPos), Random.Range(-m_OffsetPos, m_OffsetPos), 0);
        return m_RandomPos;
    }

    IEnumerator DisableEffect(float waitTime, GameObject objectTarget)
    {
        yield return new WaitForSeconds(waitTime);
        objectTarget.SetActive(false);
    }
}
