using System.Collections.Generic;

/// <summary>
/// One quest: what it counts (QuestType as a byte), how many, the animal of an AnimalCount quest
/// (0 otherwise) and the diamonds it gives.
/// </summary>
public struct QuestData
{
    public byte Type;
    public int Count;
    public int AnimalID;
    public int Reward;
}

/// <summary>
/// The quests, by id (Resources/Table/QuestTable.json).
/// </summary>
public class QuestTable : SingletonTable<QuestTable, QuestData>
{
    /// <summary>
    /// Quest ids in table order.
    /// </summary>
    public List<int> ListID
    {
        get
        {
            return new List<int>(TableData.Keys);
        }
    }

    /// <summary>
    /// How many times the quest's event is needed.
    /// </summary>
    public int Count(int id)
    {
        return TableData[id].Count;
    }

    /// <summary>
    /// The quest's QuestType as a byte.
    /// </summary>
    public byte Type(int id)
    {
        return TableData[id].Type;
    }

    /// <summary>
    /// The animal an AnimalCount quest asks for.
    /// </summary>
    public int AnimalID(int id)
    {
        return TableData[id].AnimalID;
    }

    /// <summary>
    /// Diamonds given when the quest is done.
    /// </summary>
    public int Reward(int id)
    {
        return TableData[id].Reward;
    }
}
