/*
 * Drives the win board panel. Awake looks up the scene's GameScreenController, and Start stops the
 * particle system on the child named "Particle". Show activates the panel, plays its particles and
 * the menu sliding sound, and moves it to x and y zero over 0.5 seconds. Hide deactivates the
 * panel and stops the particles at once, then starts a 3.5-second elastic move 120 units below the
 * current y. A click on the button named HomeButton asks the game screen to show an interstitial.
 */
using UnityEngine;

public class WinBoardController : ScreenController {

    public GameScreenController gameScreenController;
    private Vector3 cameraOriginalPosition;
    public Camera activeCamera;
    private ParticleSystem particle;

    public WinBoardController() {
    }

    public override void Start() {
        // Show and Hide use particle, so Start must have run before either is called.
        particle = Util.FindInChildren(gameObject, "Particle").GetComponent<ParticleSystem>();
        particle.Stop();
    }

    public override void Awake() {
        // Replaces any inspector assignment with the first GameScreenController found in the
        // scene.
        gameScreenController = Object.FindObjectOfType(typeof(GameScreenController)) as GameScreenController;
    }

    public override void Hide() {
        gameObject.SetActive(false);

        particle.Stop();

        // Because "ignoretimescale" is true, this slide still runs while Time.timeScale is zero.
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0,
                                                   gameObject.transform.position.y-120,
                                                   gameObject.transform.position.z),
                                                   "ignoretimescale", true, 
                                                   "time", 3.5f, 
                                                   "easetype", iTween.EaseType.easeOutElastic, 
                                                   "delay", 0));
        
    }

    public override void Show() {
        gameObject.SetActive(true);
        particle.Play();
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().menuSlidingSound);        
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 
                                                   0,
                                                   gameObject.transform.position.z),
                                                   "ignoretimescale", true, 
                                                   "time", 0.5f, 
                                                   "easetype", iTween.EaseType.easeInOutBack, 
                                                   "delay", 0f));
        
    }

    public void ShowWithoutTween() {
        // Snaps the board to the shown position, with no sound, particles or activation.
        gameObject.transform.position = new Vector3(0, 
                                                   0,
                                                   gameObject.transform.position.z);
    }

    public override void HandleButtonClick(GenericButton button) {
        // Only the button's GameObject name is checked, and clicks from any other button do
        // nothing.
        if (button.name == "HomeButton") {
            gameScreenController.ShowInterstitial();
        }
        
    }
    
        
   
}
