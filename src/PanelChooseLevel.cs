/*
 * Builds the skill-selection list for a match. On every enable it fetches the skill data and
 * restores the saved choices. It creates one item per skill under content the first time, and on
 * later enables it only refreshes those items. Items whose skills are unlocked are also kept in
 * listItemSkill, the only list SetSkill searches, so locked items never show a chosen marker.
 * ChooseSkill toggles an id in a saved set of at most three and writes the whole set back as JSON
 * after each call. The continue button stores gameModeToStart and loads the game scene.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using ObserverFramework;

public class PanelChooseLevel : UIController
{
    /// <summary>
    /// Items whose skills are unlocked; only these can show the chosen marker.
    /// </summary>
    public List<ItemSkillBase> listItemSkill;

    /// <summary>
    /// Every created item, in the same order as the skill data.
    /// </summary>
    public List<ItemSkillBase> listItemInit;

    public ItemSkillBase itemDefault;

    public Transform content;

    public Button btnContinue;

    /// <summary>
    /// Chosen skill ids, stored as JSON under the "SkillChoosed" key.
    /// </summary>
    private ListSkillChoosed m_SkillChoosed = new ListSkillChoosed();

    private List<SkillData> m_ListSkillData;

    private SkillManager m_SkillManager;

    public GameMode gameModeToStart;

    private void Start()
    {
        // ChooseItemSkill events must carry a skill id as an int, because ChooseSkill casts its
        // param directly.
        this.RegisterListener(EventID.ChooseItemSkill, ChooseSkill);
        btnContinue.onClick.AddListener(ContinueToStartGame);
    }

    private void OnDestroy()
    {
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.ChooseItemSkill, ChooseSkill);
        }
    }

    private void OnEnable()
    {
        // Fetched on every enable, so Init and UpdateItemUnlock read the current unlock flags.
        m_SkillManager = Singleton<DataCommon>.s_Instance.GetSkinByType<SkillManager>();
        // Init must run first, because UpdateItemUnlock reads listItemInit by index and Init fills
        // that list on the first enable.
        Init();
        UpdateItemUnlock();
    }

    private void UpdateItemUnlock()
    {
        for (int i = 0; i < listItemInit.Count; i++)
        {
            // Relies on listItemInit[i] and ListData[i] describing the same skill, which holds
            // because Init created the items in data order. Only items that change from locked to
            // unlocked are added, so no item enters listItemSkill twice here.
            if (!listItemInit[i].isUnlocked && m_SkillManager.ListData[i].IsUnlocked)
            {
                listItemInit[i].isUnlocked = true;
                listItemInit[i].UpdateDataItem();
                listItemSkill.Add(listItemInit[i]);             
            }
        }
    }

    private void Init()
    {
        // Posts the saved "LevelBot" value divided by three with integer division, so 0 to 2 give
        // 0 and 3 to 5 give 1.
        this.PostEvent(EventID.ChooseLevel, ObscuredPrefs.GetInt("LevelBot") / 3);

        m_ListSkillData = m_SkillManager.ListData;

        ItemSkillBase itemSkillInit = itemDefault;

        for (int i = 0; i < m_ListSkillData.Count; i++)
        {
            // Once listItemInit holds one item per skill, the existing items are only refreshed
            // and the loop ends on its first pass, so later enables create nothing new.
            if (listItemInit.Count >= m_ListSkillData.Count)
            {
                foreach (ItemSkillBase item in listItemInit)
                {
                    item.UpdateDataItem();
                }

                break;
            }
        
            // Clones the template item; the transform settings below put it at the origin of
            // content at unit scale.
            ItemSkillBase itemSkill = Instantiate<ItemSkillBase>(itemSkillInit, Vector3.zero, Quaternion.identity);

            listItemInit.Add(itemSkill);

            itemSkill.transform.SetParent(content);
            itemSkill.transform.localScale = Vector3.one;
            itemSkill.transform.localPosition = Vector3.zero;
            itemSkill.idSkill = i;

            itemSkill.SetDataToItem(i, m_ListSkillData[i].Skill, m_ListSkillData[i].Name, m_ListSkillData[i].IsUnlocked);
            itemSkill.gameObject.SetActive(true);

            if (m_ListSkillData[i].IsUnlocked)
            {
                listItemSkill.Add(itemSkill);
            }
        }

        // When parsing gives null, skill 0 is picked by default through ChooseSkill; otherwise the
        // saved set replaces the in-memory one.
        ListSkillChoosed _listSkillChoosed = JsonUtility.FromJson<ListSkillChoosed>(ObscuredPrefs.GetString("SkillChoosed"));

        if (_listSkillChoosed != null)
        {
            m_SkillChoosed = _listSkillChoosed;

            // Saved ids are marked one by one. An id that has no unlocked item stays in the set
            // but shows no marker.
            foreach (int item in _listSkillChoosed.listSkillChoosed)
            {
                SetSkill(item);
            }
        }
        else
        {
            // Goes through ChooseSkill, so the default pick is also saved.
            ChooseSkill(0);
        }
    }

    private void ChooseSkill(object param = null)
    {
        int idSkill = (int)param;

        // A new id is added only while fewer than three are chosen, so a fourth pick is ignored.
        // An id already in the set is removed instead.
        if (!m_SkillChoosed.listSkillChoosed.Contains(idSkill))
        {
            if ((m_SkillChoosed.listSkillChoosed.Count < 3))
            {
                m_SkillChoosed.listSkillChoosed.Add(idSkill);
                SetSkill(idSkill);            
            }
        }
        else
        {
            // Removal only changes the set; this path does not touch the item's chosen marker.
            m_SkillChoosed.listSkillChoosed.Remove(idSkill);
        }
       
        // Saved after every call, including calls where the pick was ignored.
        ObscuredPrefs.SetString("SkillChoosed", JsonUtility.ToJson(m_SkillChoosed));
    }

    private void SetSkill(int _idSkill)
    {
        // Linear search by idSkill over unlocked items only.
        foreach (ItemSkillBase itemSkill in listItemSkill)
        {
            if (itemSkill.idSkill == _idSkill)
            {
                itemSkill.imageChoose.gameObject.SetActive(true);
            }
        }
    }

    public void ContinueToStartGame()
    {
        // Stored as an int; PanelResult reads this key to choose which button group to show.
        ObscuredPrefs.SetInt("GameMode", (int)gameModeToStart);

        Singleton<SoundManager>.s_Instance.PlayOnShoot(SoundType.MenuTap);
        Singleton<SoundManager>.s_Instance.StopMusic();

        Singleton<LoadSceneManager>.s_Instance.LoadScene(SceneEnum.Game, null);
    }

    public void ChooseLevel(int index)
    {
        // Lets a UI button post a level index directly, on the same event that Init posts.
        this.PostEvent(EventID.ChooseLevel, index);
    }
}
