using UnityEngine;

/// <summary>
/// Popup that shows a promoted app's image and opens its link when tapped.
/// </summary>
public class PromoPopupController : MonoBehaviour
{
  private string promoLink = string.Empty;

  public void SetPromoLink(string link)
  {
    promoLink = link;
  }

  /// <summary>
  /// The image becomes the popup's sprite, centred on the popup at 100 pixels per world unit.
  /// </summary>
  public void SetPromoImage(Texture2D texture)
  {
    SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
    if (spriteRenderer && texture)
    {
      spriteRenderer.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
  }

  void OnMouseDown()
  {
    Debug.Log("PromoPopupController::OnMouseDown promoLink=" + promoLink);
    if (!string.IsNullOrEmpty(promoLink))
    {
      Application.OpenURL(promoLink);
    }
  }
}
