/*
 * Serializable MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class GUI_News : MonoBehaviour  {
	
}
