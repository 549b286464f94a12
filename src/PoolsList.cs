using UnityEngine;

/// <summary>
/// A group of pooled prefabs set in the scene for PoolManager.
/// </summary>
[System.Serializable]
public class PoolsList
{
    public PoolTargetObject[] targetObject;
}

/// <summary>
/// One pooled prefab: total copies of prefab are made at start for the given type.
/// </summary>
[System.Serializable]
public class PoolTargetObject
{
    public PoolObjectType type;
    public GameObject prefab;
    public int total;
}

/// <summary>
/// The copies of one type: list has room to grow, the first amount entries are in use.
/// </summary>
public class PoolObjectList
{
    public GameObject[] list;
    public int amount;

    public PoolObjectList(GameObject[] list, int amount)
    {
        this.list = list;
        this.amount = amount;
    }
}
