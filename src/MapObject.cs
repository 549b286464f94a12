/*
 * On each enable, picks one random particle from listParticle and turns it on or off with even
 * odds; the others keep their state.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapObject : MonoBehaviour 
{
    public List<GameObject> listParticle;

    private bool m_IsActive;

    void OnEnable()
    {
        m_IsActive = Random.Range(0, 2) == 0 ? true : false;
        if (listParticle != null && listParticle.Count > 0)
            listParticle[Random.Range(0, listParticle.Count)].SetActive(m_IsActive);
    }
}
