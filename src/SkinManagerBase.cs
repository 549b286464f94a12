using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The members of a skin manager that the shop uses, whatever its item type.
/// </summary>
public interface ISkinManager
{
    int Length { get; }
    int CurrentIndex { get; set; }
    Data GetData(int index);
}

/// <summary>
/// One catalogue of items, a part of DataCommon's GameObject: the items, which one the player
/// uses (CurrentIndex) and which are unlocked, both saved in ObscuredPrefs under the class name.
/// </summary>
public abstract class SkinManagerBase<TData> : MonoBehaviour, ISkinManager where TData : Data, new()
{
    [SerializeField] protected List<TData> m_ListData = new List<TData>();

    /// <summary>Returned by CurrentData when nothing is chosen, so callers may read its sprites.</summary>
    TData m_None;

    /// <summary>The index used before any choice is saved; -1 means none.</summary>
    protected virtual int DefaultIndex { get { return 0; } }

    string Key { get { return GetType().Name; } }

    /// <summary>
    /// The items in catalogue order; each gets its unlock key here, so items added to the list
    /// anywhere are saved.
    /// </summary>
    public List<TData> ListData
    {
        get
        {
            for (int i = 0; i < m_ListData.Count; i++)
                m_ListData[i].saveKey = Key + "_Unlocked_" + i;
            return m_ListData;
        }
    }

    public int Length { get { return m_ListData.Count; } }

    public int CurrentIndex
    {
        get { return ObscuredPrefs.GetInt(Key + "_Current", DefaultIndex); }
        set { ObscuredPrefs.SetInt(Key + "_Current", value); }
    }

    /// <summary>Null when the index is outside the catalogue.</summary>
    public TData GetData(int index)
    {
        List<TData> list = ListData;
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    Data ISkinManager.GetData(int index)
    {
        return GetData(index);
    }

    /// <summary>The chosen item, or an empty locked item when none is chosen.</summary>
    public TData CurrentData()
    {
        TData data = GetData(CurrentIndex);
        if (data != null)
            return data;
        return m_None ?? (m_None = new TData());
    }

    public List<bool> GetDataToBackUp()
    {
        return ListData.ConvertAll(data => data.IsUnlocked);
    }

    /// <summary>Sets the unlock states from a backup; entries beyond either list are ignored.</summary>
    public void SetDataRestore(List<bool> unlocks)
    {
        if (unlocks == null)
            return;
        List<TData> list = ListData;
        for (int i = 0; i < list.Count && i < unlocks.Count; i++)
            list[i].IsUnlocked = unlocks[i];
    }
}
