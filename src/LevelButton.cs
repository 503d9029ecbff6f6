/*
 * Drives a level-select button that shows up to three stars, the best time and a lock icon for the
 * level whose number is parsed from the GameObject's name. When DoneZoomOut runs, an unlocked
 * level is stored in LevelManager and the TileSelectScreen scene is loaded. A locked level shows a
 * shared dialog instead, unless this button has completed more than 15 presses, which unlocks
 * every level up to its own.
 */
using UnityEngine;

public class LevelButton : RubberButton
{
    public int levelNo;
	public bool isLocked;
	public int clickCount = 0;
	public static GameObject cantPlayLevelDialog = null;
	
	public ParticleSystem unlockingSequenceParticleSystem;
	public AudioClip unlockSound;


	
	
	// Use this for initialization
	public override void Start () 
	{
		base.Start ();
	}
	
	/// <summary>
	/// Star k under the Stars child is active when numOfStars is at least k: 2 shows stars 1 and 2
	/// and hides star 3, 0 or less hides all three, and more than 3 shows all. Missing star
	/// children are skipped.
	/// </summary>
	public virtual void UpdateNumberOfStars(int numOfStars) 
    {
        Transform starsTransform = transform.Find ("Stars");
        if(!starsTransform)
        {
            //there are no child stars
            return;
        }

        //retrieve 1,2,3 stars to handle the stars animation

        Transform star1 = starsTransform.Find ("1");
        Transform star2 = starsTransform.Find ("2");
        Transform star3 = starsTransform.Find ("3");

        if (star1)
        {
            if (numOfStars > 0)
            {
                star1.gameObject.SetActive (true);
            }
            else
            {
                star1.gameObject.SetActive (false);
            }
        }

        if (star2)
        {
            if (numOfStars > 1)
            {
                star2.gameObject.SetActive (true);
            }
            else
            {
                star2.gameObject.SetActive (false);
            }
        }

        if (star3)
        {
            if (numOfStars > 2)
            {
                star3.gameObject.SetActive (true);
            }
            else
            {
                star3.gameObject.SetActive (false);
            }
        }
    }

    public virtual void UpdateText()
    {
        //update time text
        if (transform.Find ("TimeText"))
        {
            // The best time is stored in milliseconds, so 83500 becomes 83.5 seconds before
            // formatting.
            transform.Find ("TimeText").GetComponent<TMPro.TextMeshPro> ().text = Util.GetTimeTextFromSeconds (LevelManager.GetBestTimeMiliseconds (levelNo) / 1000f);
        }

        bool isUnlocked = false;

        if(levelNo == 1)
        {
            //always unlock the first level
            isUnlocked = true;
        }
        else
        {
            isUnlocked = LevelManager.IsUnlocked (levelNo);
        }

		// A LockIcon child is required. isLocked mirrors the icon and is what DoneZoomOut checks.
		GameObject lockIcon = transform.Find ("LockIcon").gameObject;

        lockIcon.SetActive (!isUnlocked);
		isLocked = !isUnlocked;
    }

    public override void Awake()
    {
        // The container plane is taken from the parent, else from the grandparent, so a button
        // whose parent has no PassThroughPlane must have a grandparent.
        if(!mContainerPlane && transform.parent.GetComponent<PassThroughPlane>())
        {
            mContainerPlane = transform.parent.GetComponent<PassThroughPlane>();
        }

        if(!mContainerPlane && transform.parent.parent.GetComponent<PassThroughPlane>())
        {
            mContainerPlane = transform.parent.parent.GetComponent<PassThroughPlane>();
        }


        UpdateNumberOfStars (0);
        downStateLayer = this.transform.Find ("DownState");


        // A ParticleSystem child is required; it stays inactive until PlayUnlockSequence runs.
        unlockingSequenceParticleSystem = this.transform.GetComponentInChildren<ParticleSystem>();
        unlockingSequenceParticleSystem.Stop();
        unlockingSequenceParticleSystem.gameObject.SetActive (false);




        // The object's name is the level number: "12" gives 12, and a non-numeric name gives 0,
        // which is not the always-open level 1.
        if (!int.TryParse (name, out levelNo)) 
		{
			levelNo = 0;
		}

        UpdateText();
	}
	
	public void PlayUnlockSequence()
	{
		GameObject lockIcon = transform.Find ("LockIcon").gameObject;
		
		lockIcon.SetActive (false);
		isLocked = false;
		SoundFxManager.GetInstance().Play(unlockSound);
		
		if (unlockingSequenceParticleSystem)
		{
			unlockingSequenceParticleSystem.gameObject.SetActive (true);
			unlockingSequenceParticleSystem.Play();
		}
	}

    public override void OnMouseDown()
    {
        base.OnMouseDown();
    }

	public override void ZoomIn()
	{
		base.ZoomIn();
		ShowDownState();
	}
	

	
	public override void DoneZoomOut()
	{ 
		// clickCount grows on every completed press, including ones that open the level, and
		// nothing here resets it.
		clickCount++;
		
		if(!isLocked || clickCount > 15)
		{
			// LevelManager.levelNo is static, so the chosen level survives the scene load.
			LevelManager.levelNo = levelNo;
			
			if(clickCount > 15)
			{
			
				// The override unlocks levels 1 through levelNo and stores levelNo under
				// lastUnlockedLevelNumber.
				for (int i=1; i < levelNo; i++)
				{
					LevelManager.SetUnlocked(i);
				}
			
				LevelManager.SetUnlocked(levelNo);
				
				PlayerPrefs.SetInt("lastUnlockedLevelNumber", levelNo);
			}
			Application.LoadLevel("TileSelectScreen");
		}
		else
		{
			Debug.Log ("cantPlayLevelDialog="+cantPlayLevelDialog);
		
			// cantPlayLevelDialog is static and shared by all buttons; while it is null, a locked
			// press only logs.
			if (cantPlayLevelDialog)
			{
				cantPlayLevelDialog.GetComponent<GenericDialogController>().Show(true, false);
			}
			
		}
	}
}
