/// <summary>
/// Lazily creates one shared T on first Instance access; assigning null makes the next access build
/// a fresh one.
/// </summary>
public class Singleton<T> where T : Singleton<T>, new()
{
    protected static T instance;    

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
       
            return instance;
        }
        set
        {
            instance = value;
        }
    }
}
