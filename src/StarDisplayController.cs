/*
 * Reveals up to three stars one at a time, each with its own sound and message text. ShowStars
 * waits 2 s, then AnimateStar and DoneAnimatingStar alternate through Invoke, each star taking 2 s
 * to scale from zero to its captured size. The reveal relies on OnEnable having captured original
 * scales and hidden the stars beforehand.
 */
using UnityEngine;

public class StarDisplayController : MonoBehaviour
{
    #region public member data
	public GameObject[] starObjs;
	public Vector3[] originalScale;
	
	public string[] messages;
	
	public GameObject ButtonGroup;
	
	public EasyFontTextMesh messageETM;
    public TextMesh messageTextMesh;
	
	public int numOfStars;
	public int currentStarIndex = 0;
	private bool isOriginalScaleCaptured;
	
	public AudioClip[] starSounds;
	
    #endregion

    #region public member functions
	/// <summary>
	/// originalScale must have at least as many slots as starObjs, or this throws. Stars are
	/// captured the first time the object is enabled, and hidden every time.
	/// </summary>
	void OnEnable()
	{
		int i = 0;
		foreach(GameObject star in starObjs)
		{
			if (!isOriginalScaleCaptured)
				originalScale[i]=star.transform.localScale;
			i++;
			star.transform.localScale = Vector3.zero;
		}
		isOriginalScaleCaptured = true;
		
		
	}
	
	// Use this for initialization
	void Start()
	{
	}
	void Awake()
	{
		// GetComponentInChildren also checks this object; both text components start cleared so
		// nothing shows before the first star.
		messageETM = gameObject.GetComponentInChildren<EasyFontTextMesh>();
		if(messageETM){
			messageETM.Text=string.Empty;
		}
        messageTextMesh = gameObject.GetComponentInChildren<TextMesh>();
        if (messageTextMesh)
        {
            messageTextMesh.text = string.Empty;
        }
	}
	
	public void ShowStars(int starCount, string[] messages)
	{
		this.messages = messages;
		
		Debug.Log("display stars with " + starCount);
		
		// Counts above 3 become 3 whatever the array lengths; 0 or less schedules nothing.
		starCount = Mathf.Clamp( starCount, 0, 3 );
		
		numOfStars = starCount;
		currentStarIndex = 0;
		
		if(numOfStars > 0)
		{
			Invoke("AnimateStar",2);
		}
		
	}
	
	public void AnimateStar(){
		
		float starAnimationTime = 2f;
		
		
		Debug.Log("AnimateStar numOfStars="+numOfStars+" currentStarIndex="+currentStarIndex);
		// starSounds, messages, starObjs and originalScale each need an entry at currentStarIndex.
		SoundFxManager.GetInstance().Play(starSounds[currentStarIndex]);
		
        if (messageETM)
        {
            // The message scale is not reset to zero first here, unlike the TextMesh path below.
            iTween.ScaleTo(messageETM.gameObject, iTween.Hash("scale", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "delay", 0f));
            messageETM.Text = messages[currentStarIndex];
        }

        if (messageTextMesh)
        {
            messageTextMesh.gameObject.transform.localScale = Vector3.zero;
            iTween.ScaleTo(messageTextMesh.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", starAnimationTime / 2, "easetype", iTween.EaseType.easeInExpo, "delay", 0f));
            messageTextMesh.text = messages[currentStarIndex];
            Debug.Log("setting text to " + messages[currentStarIndex]);
        }
        starObjs[currentStarIndex].transform.localScale = Vector3.zero;
		iTween.ScaleTo(starObjs[currentStarIndex], iTween.Hash("scale", originalScale[currentStarIndex], "time", starAnimationTime, "easetype", iTween.EaseType.easeInOutBack, "delay", 0f));
		// Invoke calls by method name, so renaming DoneAnimatingStar or AnimateStar breaks the
		// chain.
		Invoke ("DoneAnimatingStar", starAnimationTime);
	}
	
	
	public void DoneAnimatingStar()
	{
		if(messageETM)
		{
			messageETM.Text = string.Empty;
		}
        if (messageTextMesh)
        {
            messageTextMesh.text = string.Empty;
        }
		// Example: with 3 stars, indexes 0, 1 and 2 are shown, the last finishing about 8 s after
		// ShowStars.
		if(currentStarIndex+1 < numOfStars)
		{
			currentStarIndex++;
			AnimateStar();
		}
	}
	
    #endregion
}
