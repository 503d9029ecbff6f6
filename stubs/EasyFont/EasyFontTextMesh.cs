// Stand-in for the EasyFont plug-in's text component: holds the text it shows so it can be read back.
using UnityEngine;

/// <summary>A text mesh drawn with an EasyFont font; only its text is kept here.</summary>
public class EasyFontTextMesh : MonoBehaviour
{
    string text = string.Empty;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }
}
