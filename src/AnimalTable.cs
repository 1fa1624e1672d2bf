using System.Collections.Generic;
using System.Numerics;
using BigNumber;

/// <summary>
/// One animal of Table/AnimalTable.json.
/// </summary>
public struct AnimalData
{
    /// <summary>名稱 (localization id)</summary>
    public int Name;
    /// <summary>圖示名稱 (Icon/name)</summary>
    public string IconName;
    /// <summary>所在場地 0 ~ 8</summary>
    public int Place;
    /// <summary>每隻每秒收入</summary>
    public string Earn;
    /// <summary>第二隻的價格，之後每多一隻貴 15%</summary>
    public string AddPrice;
    /// <summary>商店自動收取的價格</summary>
    public string AutoPrice;
    /// <summary>每買一隻得到的經驗</summary>
    public int Exp;
}

/// <summary>
/// 動物表: the nine animals, one per zoo place, with their earnings and prices.
/// </summary>
public class AnimalTable : SingletonTable<AnimalTable, AnimalData>
{
    /// <summary>
    /// Each further animal of a place costs 15% more than the one before it (115/100 per animal).
    /// </summary>
    private const int AddPriceRise = 115;

    private List<int> listID;

    /// <summary>
    /// All animal ids in ascending order.
    /// </summary>
    public List<int> ListID
    {
        get
        {
            if (listID == null)
            {
                listID = new List<int>(TableData.Keys);
                listID.Sort();
            }
            return listID;
        }
    }

    public int Name(int id) => TableData[id].Name;

    public string IconName(int id) => TableData[id].IconName;

    public int Place(int id) => TableData[id].Place;

    /// <summary>
    /// The animals that can live on the place, in id order.
    /// </summary>
    public List<int> GetZooPlaceAnimal(int place)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < ListID.Count; i++)
        {
            if (TableData[ListID[i]].Place == place)
            {
                list.Add(ListID[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// 每隻每秒收入
    /// </summary>
    public StdBigNumber Earn(int id) => new StdBigNumber(TableData[id].Earn);

    /// <summary>
    /// Price of one more animal when count are owned: AddPrice x 1.15^(count - 1), rounded down.
    /// E.g. AddPrice 3 gives 3, 3, 3, 4, 5 for counts 1 to 5.
    /// </summary>
    public StdBigNumber AddPrice(int id, int count)
    {
        int rise = count < 1 ? 0 : count - 1;
        BigInteger price = BigInteger.Parse(TableData[id].AddPrice) * BigInteger.Pow(AddPriceRise, rise) / BigInteger.Pow(100, rise);
        return new StdBigNumber(price.ToString());
    }

    /// <summary>
    /// 商店自動收取價格
    /// </summary>
    public StdBigNumber AutoPrice(int id) => new StdBigNumber(TableData[id].AutoPrice);

    /// <summary>
    /// 每買一隻的經驗
    /// </summary>
    public uint Exp(int id) => (uint)TableData[id].Exp;
}
