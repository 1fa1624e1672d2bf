using Newtonsoft.Json;
using System;
using System.Collections.Generic;

/// <summary>
/// One of the three quest slots in the save: the quest id, the slot (1..3), the progress, whether
/// the player has seen it, and when it starts.
/// </summary>
public class QuestObject
{
    public int ID;

    public int Index;

    public int Now;

    public bool IsNew;

    public DateTime NextQuestTime;

    /// <summary>
    /// The animal an AnimalCount quest asks for, from QuestTable.
    /// </summary>
    [JsonIgnore]
    public int AnimalID
    {
        get
        {
            return SingletonTable<QuestTable, QuestData>.Instance.AnimalID(ID);
        }
    }

    /// <summary>
    /// For the save loader.
    /// </summary>
    public QuestObject()
    {
    }

    /// <summary>
    /// Quest id in slot index, new and open at once.
    /// </summary>
    public QuestObject(int id, int index)
    {
        ID = id;
        Index = index;
        Now = 0;
        IsNew = true;
        NextQuestTime = UnbiasedTime.Instance.Now();
    }

    /// <summary>
    /// Puts another quest, picked at random, in this slot: no progress, new, starting in 5
    /// minutes.
    /// </summary>
    public void SetNextQuest()
    {
        List<int> listID = SingletonTable<QuestTable, QuestData>.Instance.ListID;
        listID.Remove(ID);

        ID = listID[UnityEngine.Random.Range(0, listID.Count)];
        Now = 0;
        IsNew = true;
        NextQuestTime = UnbiasedTime.Instance.Now().AddMinutes(5);
    }
}
