/// <summary>
/// One zoo place's animal in the save: which animal, how many, and the money earned there but not
/// yet collected (a big number as a string).
/// </summary>
public class AnimalObject
{
    public int ID;

    public int Count;

    public string SaveEarn;

    /// <summary>
    /// For the save loader.
    /// </summary>
    public AnimalObject()
    {
        Count = 1;
        SaveEarn = "0";
    }

    /// <summary>
    /// A place just given animal id: one animal, nothing earned.
    /// </summary>
    public AnimalObject(int id) : this()
    {
        ID = id;
    }
}
