/*
 * Serializable panel entry holding a type-name string and a path; the enum field is filled from
 * that string after Unity deserializes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using System;
using PELDENOR;

[Serializable]
public class UIPanelInfo : ISerializationCallbackReceiver
{
    [NonSerialized]
    public UIPanelType panelType;
    public string panelTypeString;
    public string path;
    public void OnAfterDeserialize()
    {
        // Enum.Parse throws for a string that matches no UIPanelType name.
        panelType = (UIPanelType)Enum.Parse(typeof(UIPanelType), panelTypeString);
    }
    public void OnBeforeSerialize()
    {

    }
}
