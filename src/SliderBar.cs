/*
 * Horizontal slider driven by dragging its thumb child: Update detects a press on the thumb, turns
 * the cursor x into a value from 0 to maxValue, broadcasts it by message to scene objects and
 * redraws. UpdateBar draws either by sampling a named animation and placing the thumb, or by
 * scaling and tinting a child bar sprite. Awake finds the camera, thumb and bar that both rely on.
 */
using UnityEngine;

/// <summary>
/// Slider bar.
/// SliderBar is different from normal UI Slider because
/// 1. Its bar color depends on the value, blending from start color over mid color to end color.
/// 2. It is dragged only by its thumb.
/// </summary>
public class SliderBar : MonoBehaviour
{
    #region private member data
    private SpriteRenderer bar;
    #endregion

    #region public member data
    public bool isDragged;

    public GameObject thumb;

    public Camera cam;
    public float maxValue = 100.0f;
    public float value = -9.999899e+08f;

    public Vector2 scalingFactor = Vector2.one;

    public string animationName = string.Empty;

    public Color startColor = Color.green;

    public Color midColor = Color.yellow;

    public Color endColor = Color.red;
    public string messageToSend = "OnSliderValueChanged";

    public bool isInteractable = true;
    #endregion

    #region public member functions
    // Use this for initialization
    public virtual void Start() 
    {
		UpdateBar();
	}

    public float GetMaxValue()
    {
        return maxValue;
    }

    public void OnMouseDown()
    {
    }

    public void OnMouseDrag()
    {
    }

    // Update is called once per frame
    public virtual void Update() 
    {
        if (!isInteractable)
        {
            return;
        }
		// check if thumb is clicked
		if(Input.GetMouseButton(0)){
			if(!isDragged)
			{
				RaycastHit hit;
				Ray ray=cam.ScreenPointToRay(Input.mousePosition);
				// Starts a drag only when the first collider within 100 units is the thumb; the
				// drag then follows the cursor anywhere until release.
				if(Physics.Raycast(ray, out hit, 100))
				{
                    if (hit.collider.gameObject == thumb)
                    {
                        isDragged = true;
                    }
					Debug.Log("SliderBar::Update on "+gameObject.name+" - "+hit.transform.name+" is clicked by mouse ");
				}
			}
		}
		else{
			// play sound for all onscene activation except for background music
			if(isDragged && !name.Contains("Music")){
				SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
			}
			isDragged=false;
		}
		if(isDragged){
		
			Vector3 mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
			
			Vector2 bounds=new Vector2(GetComponent<Collider>().bounds.size.x, GetComponent<Collider>().bounds.size.y);
			
			float worldToLocalScale = this.transform.localScale.x;
			
			for(Transform p=this.transform.parent;p;p=p.parent){
				worldToLocalScale*=p.transform.localScale.x;
			}
			
			worldToLocalScale = 1.0f/worldToLocalScale;
			float width = bounds.x * worldToLocalScale;
			
			float pivotX = this.transform.position.x;
			
			// The inverse scale multiplies both offset and width, so it cancels: with collider
			// width 4, pivot x 0 and cursor x 1, value is 1 / 4 * 100 = 25.
			float localOffset = (mousePos.x - pivotX) * worldToLocalScale;
			
			value = (localOffset/width)*maxValue;
			
			if(value <0) value=0;
			if(value> maxValue) value=maxValue;
			
			// Runs every frame of a drag; DontRequireReceiver lets objects without the method be
			// passed over without error.
			GameObject[] allObjects=GameObject.FindObjectsOfType<GameObject>();
			foreach(GameObject o in allObjects){
				o.SendMessage(messageToSend, value,SendMessageOptions.DontRequireReceiver);
			}
			
			UpdateBar();
		}
	}
	
	public virtual void Awake()
	{
		if(!cam)
		{
			cam=GetComponent<Camera>();
		}
		if(!cam){
			// There is no break, so the last orthographic camera whose name starts with GUI is
			// kept.
			for(int i=0;i<Camera.allCameras.Length;i++)
			{
				if(Camera.allCameras[i].orthographic && Camera.allCameras[i].name.IndexOf("GUI")==0)
				{
					cam=Camera.allCameras[i];
				}
			}
		}
		
		if(!cam)
		{
			cam=Camera.main;
		}
        if (transform.Find("Thumb"))
        {
            thumb = transform.Find("Thumb").gameObject;
        }
		if(transform.Find("Bar")){
			bar = transform.Find("Bar").GetComponent<SpriteRenderer>();
			scalingFactor = bar.transform.localScale;
		}else
		{
			scalingFactor = Vector3.one;
		}
	}
	
	public virtual void SetValue(float value)
	{
        if (this.value != value)
        {
            this.value = value;
            
        }
        
		// UpdateBar runs even when the value is unchanged; it clamps only negatives, so values
		// above maxValue are not clamped.
		UpdateBar ();
	}

    public float GetNormalizedValue()
    {
        // A maxValue of 0 yields infinity or NaN from float division.
        return value/maxValue;
    }

    public int GetPercentValue()
    {
        // Example: value 37.4 of max 50 gives 74.8, rounded to 75.
        return Mathf.RoundToInt(value / maxValue * 100);
    }
	
	public virtual void SetMaxValue(int maxValue)
	{
		// Does not redraw; the bar reflects the new max at the next UpdateBar.
		this.maxValue = maxValue;
	}
	
    public virtual void UpdateBar()
    {
        if (value < 0)
        {
            value = 0;
        }
        if (maxValue > 0)
        {
            if (animationName != string.Empty)
            {
                Animation animation = GetComponent<Animation>();
                animation.Rewind();
                animation.Play();
                if (value <= 0)
                {
                    animation[animationName].time = animation.clip.length;
                }
                else
                {
                    // Full value samples time 0 and empty samples the clip end; value 25 of 100
                    // with a 2 s clip samples 1.5 s.
                    animation[animationName].time = (1 - value / maxValue) * animation.clip.length;
                }
                // Enabling, sampling and disabling the state poses the object at that time without
                // leaving the animation playing.
                animation[animationName].enabled = true;
                animation.Sample();
                animation[animationName].enabled = false;

                Vector2 bounds = new Vector2(GetComponent<Collider>().bounds.size.x, GetComponent<Collider>().bounds.size.y);
                float worldToLocalScale = this.transform.localScale.x;
                for (Transform p = this.transform.parent; p; p = p.parent)
                {
                    worldToLocalScale *= p.transform.localScale.x;
                }
                worldToLocalScale = 1.0f / worldToLocalScale;
                float width = bounds.x * worldToLocalScale;
                // The thumb's local x runs from 0 to the collider's local width in proportion to
                // value.
                thumb.transform.localPosition = new Vector3(width * (value / maxValue), thumb.transform.localPosition.y, thumb.transform.localPosition.z);
            
            }
            else if (bar)
            {
                if (value > maxValue / 2.0f)
                {
                    // Above half, color blends from mid toward start; with max 100, value 75 is
                    // halfway between mid and start, and 100 gives start, while at or below half
                    // it blends toward end, reaching it at 0.
                    bar.material.color = Color.Lerp(midColor, startColor, (value - maxValue / 2.0f) / (maxValue / 2.0f));
                }
                else
                {
                    bar.material.color = Color.Lerp(midColor, endColor, (maxValue / 2.0f - value) / (maxValue / 2.0f));
                }
                // Only x follows the value; y and z are set to 1 rather than kept from
                // scalingFactor.
                bar.transform.localScale = new Vector3(scalingFactor.x * value / maxValue, 1f, 1f);
            }
        }
    }
	#endregion
}
