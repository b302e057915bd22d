/*
 * Looks up child UILabel and UILocalize components by GameObject name and sets their text,
 * localization key, visibility or colour. Each pool is a Hashtable that is filled once, on first
 * use or through Init, from GetComponentsInChildren. Every public accessor builds the pool it
 * needs first, so calling Init beforehand is optional. Children added after a pool has been built
 * are not picked up.
 */
using UnityEngine;
using System.Collections;

public class LocalizePool : MonoBehaviour
{
    private Hashtable localPool;
    private Hashtable labelPool;

    public UILabel[] label;
    public UILocalize[] localize;

	/// <summary>
	/// Returns Localization.instance; Start calls it and discards the value.
	/// </summary>
	public static Localization CreateLocalizeObject()
	{
		Localization local = Localization.instance;
		return local;
	}
	
	void Start()
	{
		{
			CreateLocalizeObject();
		}
	}
	
	public void Init()
	{
		CreateLocalizePool();
		CreateLabelPool();
	}

    private void CreateLocalizePool()
    {
		if(localPool==null)
		{
			localPool = new Hashtable();
			
			// 하위 계통에 있는 UILocalize 모두 받아서 셋팅한다.
			InitLocalize();
		}
    }

    private void CreateLabelPool()
    {
		if(labelPool==null)
		{
			labelPool = new Hashtable();
			
			// 하위 계통에 있는 UILabel 모두 받아서 셋팅한다.
			InitLabel();
		}
    }

    private void InitLocalize()
    {
        localize = GetComponentsInChildren<UILocalize>();

        foreach (UILocalize loc in localize)
        {
            // A duplicate name only logs a warning, and the later component overwrites the earlier
            // one in the pool.
            if (localPool.Contains(loc.name))
            {
                Debug.LogWarning("[LocalizePool::Start] Same is Localize Label Name!(" + loc.name + ")Excute GameObject : " + this.name);
            }

            localPool[loc.name] = loc;
        }
    }

    private void InitLabel()
    {
        label = GetComponentsInChildren<UILabel>();

        foreach (UILabel loc in label)
        {
            // Label pool duplicates behave the same way: warning, then the last one wins.
            if (labelPool.Contains(loc.name))
            {
                Debug.LogWarning("[LocalizePool::Start] Same is Label Name!(" + loc.name + ")Excute GameObject : " + this.name);
            }

            labelPool[loc.name] = loc;
        }
    }

    public UILabel GetLabel(string name)
    {
        CreateLabelPool();

        // Returns null when no child label has that name.
        if (labelPool.Contains(name))
        {
            return (UILabel)labelPool[name];
        }

        return null;
    }

    public UILocalize GetLocalize(string name)
    {
        CreateLocalizePool();

        if (localPool.Contains(name))
        {
            return (UILocalize)localPool[name];
        }

        return null;
    }

    public void SetLabelActive(string name, bool flag)
    {
        CreateLabelPool();

        if (labelPool.Contains(name))
        {
            UILabel lb = (UILabel)labelPool[name];
            // An unknown name is ignored without a log entry, unlike SetLabel.
            NGUITools.SetActiveSelf(lb.gameObject, flag);
        }
    }

    public void SetLabel(string name, string comment, params object[] param)
    {
        CreateLabelPool();

        UILabel lb = GetLabel(name);
        if (lb != null)
        {
            // comment is a composite format string: "{0}/{1}" with 3 and 5 gives "3/5". It throws
            // FormatException when a placeholder index exceeds the arguments.
            string comm = string.Format(comment, param);
            lb.text = comm;
        }
        else
        {
            Debug.LogWarning("[LocalizePool::SetLabel] Not Find label : " + name);
        }
    }

    public void SetLocalize(string name, string key, params object[] param)
    {
        CreateLocalizePool();

        UILocalize ui = GetLocalize(name);
        UILabel lb = GetLabel(name);
        // Both a UILocalize and a UILabel must be registered under the same name, or nothing
        // changes.
        if (ui != null && lb != null)
        {
            ui.key = key;
            ui.Localize();
            // Localize applies the key's text to the label, and that text then serves as the
            // format string, so placeholders in the localized entry are filled from param.
            lb.text = string.Format(lb.text, param);
        }
        else
        {
            Debug.LogWarning( "name : " + name + "Not find" );
        }
    }

    public void SetColor(string name, Color color)
    {
        CreateLocalizePool();

        UILabel lb = GetLabel(name);
        if (lb != null)
        {
            lb.color = color;
        }
        else
        {
            Debug.LogWarning("[LocalizePool::SetColor] Not Find label : " + name);
        }
    }
}
