using System.Collections.Generic;
using UnityEngine;

public interface IConfig {}

/// <summary>
/// Base for table-driven config assets. resetData loads rows and rebuilds the lookup, as OnEnable does.
/// </summary>
public abstract class AbstractConfig : ScriptableObject, IConfig
{
    public abstract void reset(List<List<string>> data);
    protected abstract void generalList();
    protected abstract void initDict();
    /// <summary>
    /// Private and not serialized, so each loaded instance starts true and skips initDict until
    /// resetData has run once.
    /// </summary>
    private bool isCreate = true;
    public virtual void OnEnable()
    {
        if (isCreate)
        {
            return;
        }

        initDict();
    }
    
    public void resetData(List<List<string>> data)
    {
        isCreate = true;
        reset(data);
        isCreate = false;
        initDict();
    }
}
