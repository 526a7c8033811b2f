/*
 * Makes a small window holding one Text under a parent object and returns it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>A short message shown over its parent.</summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public Text info;

    public static InfoWindowsCtrl AddInfo(GameObject parent, string text, string title = "", bool showOk = true, string okText = "", string cancelText = "")
    {
        var window = new GameObject("InfoWindow").AddComponent<InfoWindowsCtrl>();
        // With false, the window keeps its local position, rotation and scale under the parent.
        window.transform.SetParent(parent.transform, false);
        window.info = window.gameObject.AddComponent<Text>();
        window.info.text = text;
        return window;
    }
}
