/*
 * Plays a sprite-sheet blink by scaling the material's main texture to one cell of a columns by
 * rows grid and stepping its offset through the cells on fixed updates. Blink arms the sequence,
 * and after the last cell it returns to cell 0 and stops.
 */
using UnityEngine;
public class BlinkAnimation : MonoBehaviour {

    public bool shouldBlink;
    public int columns = 2;       
    public int rows = 2;
    public float rate = 10f;
    public float delay = 10f;
    protected int index;

    public void Start() {
        // With the default 2 by 2 grid, each cell is 0.5 by 0.5 of the texture.
        Vector2 cellScale = new Vector2(1f / columns, 1f / rows);
        GetComponent<Renderer>().sharedMaterial.SetTextureScale("_MainTex", cellScale);
    }

    public void Blink() {
        shouldBlink = true;
        delay = rate; //show eyes open first
    }

    void FixedUpdate() { 
        // Counts down one per fixed step even when not blinking, so delay is measured in fixed
        // steps, not seconds.
        delay --;
        if (shouldBlink && delay < 0f) {
            delay = rate;
            index++;
			if (index >= rows*columns) {
				index = 0;
                shouldBlink = false;
				Vector2 offset = new Vector2((float)index / columns - index / columns, (index / columns) / (float)rows);
				GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
            }
			// The x offset is the column's fraction of the width and the y offset is the row's
			// fraction of the height; for a 2 by 2 grid, index 3 gives (1.5 - 1, 1 / 2) = (0.5,
			// 0.5).
			Vector2 cellOffset = new Vector2((float)index / columns - index / columns, (index / columns) / (float)rows);
			GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", cellOffset);
        }
    }
}
