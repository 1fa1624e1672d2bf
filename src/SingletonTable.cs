/*
 * Lazily builds one table per T, filling a dictionary of T1 records keyed by int ID from a JSON
 * text asset named after T's type. If the asset is not found, the table stays as the empty default
 * dictionary.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class SingletonTable<T,T1> where T : SingletonTable<T, T1>, new() where T1 : struct
{
    protected static T instance;
    protected Dictionary<int, T1> TableData = new Dictionary<int, T1>();

    public SingletonTable()
    {
		TextAsset TA = AssetBundleManager.Table(typeof(T).ToString());
		if (TA != null)
        {
            // The deserialized dictionary replaces the empty default.
            TableData = JsonConvert.DeserializeObject<Dictionary<int, T1>>(TA.text);
        }
    }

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
