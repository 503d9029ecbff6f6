// Stand-in for TextMesh Pro's text components: they hold the text so it can be read back.
using UnityEngine;

namespace TMPro
{
  /// <summary>Base of TextMesh Pro texts.</summary>
  public class TMP_Text : MonoBehaviour
  {
    public string text = "";
  }

  /// <summary>A TextMesh Pro text in the world.</summary>
  public class TextMeshPro : TMP_Text
  {
  }

  /// <summary>A TextMesh Pro text on a UI canvas.</summary>
  public class TextMeshProUGUI : TMP_Text
  {
  }
}
