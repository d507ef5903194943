/*
 * Loads the language file "L_" plus UberManager.language from Resources and splits it on newline
 * characters. It appends each line to the static labels list. GUI_Label and other readers then use
 * a line's position as the value of its LabelText entry.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class GUI_LabelReader : MonoBehaviour
{
    /// <summary>
    /// Static and shared by every reader and label; it is not saved with the component.
    /// </summary>
    [NonSerialized]
    public static List<string> labels = new List<string>();
    public GUI_LabelReader()
    {
    }

    public virtual void Awake()
    {
    }

    /// <summary>
    /// Appends without clearing, so a second call adds a second copy behind the first and existing
    /// indexes still point at the first copy.
    /// </summary>
    public virtual void ReadLabels()
    {
        TextAsset labelsFile = null;
        IEnumerator lineEnumerator = null;
        string lineRead = null;
        // If no such asset exists, Resources.Load yields null and the split below throws.
        labelsFile = (TextAsset)Resources.Load(RuntimeServices.op_Addition("L_", UberManager.language));
        List<string> rawLines = null;
        // Splitting on '\n' alone leaves any '\r' from CRLF files at the end of each entry.
        rawLines = Enumerable.ToList<string>(labelsFile.text.Split(new char[] { "\n"[0] }));
        lineEnumerator = UnityRuntimeServices.GetEnumerator(rawLines);
        while (lineEnumerator.MoveNext())
        {
            object item = lineEnumerator.Current;
            if (!(item is string))
            {
                item = RuntimeServices.Coerce(item, typeof(string));
            }
            lineRead = (string)item;
            labels.Add(lineRead);
            UnityRuntimeServices.Update(lineEnumerator, lineRead);
        }
    }

    public virtual void Main()
    {
    }
}
