/*
 * Declares a serializable MonoBehaviour with no callbacks, so attaching it runs nothing.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

[Serializable]
public class GUI_OnStorageDisable : MonoBehaviour
{
    public GUI_OnStorageDisable()
    {
    }

    public virtual void Main()
    {
    }
}
