/*
 * Serializable message name, float argument and target tag; an empty tag sends nothing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DialogClosedTouchFunction  {

    public string functionName = "DialogClosed";
    public float functionParameter;
    public string targetTag = string.Empty;

}
