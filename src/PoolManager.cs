/*
 * Keeps a cache of disabled prefab copies for each type, parented under this object and built once
 * from the inspector lists in Awake. Init fills a 99-slot array indexed by the type enum's int
 * value, and GetFreeObject hands out the first inactive copy, cloning another if allowed and there
 * is room. ResetAll deactivates every copy so all can be handed out again.
 */
using System;
using UnityEngine;

public class PoolManager : TSingleton<PoolManager>
{
    public PoolsList[] poolsList;
    /// <summary>
    /// Caps both the copies Init makes and the slots in each type's list.
    /// </summary>
    private const int MAX_POOL_PER_OBJ = 50;
    PoolObjectList[] m_PoolObject;
    bool m_Initialized = false;

    public override void Awake()
    {
        base.Awake();
        Init();
    }

    public void ResetAll()
	{
		if (m_PoolObject == null)
		{
			return;
		}

		foreach (PoolObjectList pool in m_PoolObject)
		{
			if (pool == null || pool.list == null)
			{
				continue;
			}

			foreach (GameObject item in pool.list)
			{
				if (item != null)
				{
					item.SetActive(false);
				}
			}
		}
	}

    public void Init()
    {
		if (m_Initialized)
		{
			return;
		}

		m_PoolObject = new PoolObjectList[99];

		foreach (PoolsList pools in poolsList)
		{
			if (pools == null || pools.targetObject == null)
			{
				continue;
			}

			PoolTargetObject[] targetObject = pools.targetObject;
			for (int i = 0, ii = targetObject.Length; i < ii; i++)
			{
				PoolTargetObject target = targetObject[i];
				// Skips None or lower and any type already filled, so the first entry listed for a
				// type wins.
				if (target.type <= PoolObjectType.None || (m_PoolObject[(int)target.type] != null))
				{
					continue;
				}
				
				GameObject[] instance = new GameObject[MAX_POOL_PER_OBJ];
				// For example, a total of 80 gives 50 copies, and a total of 10 fills 10 of the 50
				// slots, leaving 40 empty slots for growth.
				int amount = Mathf.Min(target.total, MAX_POOL_PER_OBJ);

				for (int j = 0; j < amount; j++)
				{
					GameObject obj = Instantiate(target.prefab);

					obj.transform.parent = transform;
					obj.SetActive(false);

					instance[j] = obj;
				}

				m_PoolObject[(int)target.type] = new PoolObjectList(instance, amount);
			}
		}

		m_Initialized = true;
    }

    public GameObject GetFreeObject(PoolObjectType type, Vector3 pos, bool isActive = true, bool autoSpawn = true)
    {
        GameObject obj = GetFreeObjectByType(type, autoSpawn);
        if (obj == null)
        {
            return null;
        }

        obj.transform.position = pos;
        // With isActive false the object stays inactive, so a later call can hand out the same
        // object again.
        obj.SetActive(isActive);
        
        return obj;
    }

    public PoolObjectList GetListObjectByType(PoolObjectType type)
    {
        // Returns null for a type Init never filled.
        return m_PoolObject[(int)type];
    }

    GameObject GetFreeObjectByType(PoolObjectType type, bool autoSpawn = true)
    {
        try
        {
            int typeInt = (int)type;
			GameObject[] objList = m_PoolObject[typeInt].list;
			if(objList == null)
			{
				return null;
			}
            // Only the first amount slots hold objects; the rest are null.
            for(int i = 0; i < m_PoolObject[typeInt].amount; i++)
            {
                GameObject obj = objList[i];
                if (!obj.activeInHierarchy)
                {
                    return obj;
                }
            }

            if (!autoSpawn)
            {
                return null;
            }

            // A full list has no room for a copy.
            if (m_PoolObject[typeInt].amount >= objList.Length)
            {
                return null;
            }

            // Copies the first pooled object in its current state, not the prefab; with no copies,
            // objList[0] is null and the throw is caught below.
            GameObject clone = Instantiate(objList[0]);

            clone.transform.parent = transform;
            clone.SetActive(false);

			// The list has room for MAX_POOL_PER_OBJ (50) entries, so a type never grows past 50.
			m_PoolObject[typeInt].list[ m_PoolObject[typeInt].amount ] = clone;
			m_PoolObject[typeInt].amount++;

            return clone;
        }
        catch (Exception)
        {
            // Failures such as a type with no list return null instead of throwing.
            return null;
        }
    }
}
