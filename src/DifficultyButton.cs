/*
 * Shows the play count and win rate for one difficulty level in two child TextMeshes, RatioText
 * and PercentText, using totals read from LevelManager. Start fills them once, and UpdateWinRate
 * can be called again to refresh them.
 */
using UnityEngine;


public class DifficultyButton : GenericButton  {
    
    public int difficultyLevel = 0;
    
	public DifficultyButton () {
	}
    
    
    
    public override void Start() {
        base.Start();
        UpdateWinRate();
    }

    public void UpdateWinRate() {
 
        int winCount = LevelManager.GetNumberOfWins(this.difficultyLevel);
        int playCount = LevelManager.GetNumberOfGamesPlayed(this.difficultyLevel);

        int divisor = playCount;
        
        // With zero games played, both texts are blanked and the division is skipped.
        if (divisor > 0) {
                       
            // For example, 2 wins in 3 plays gives 66.67, which the "n0" format rounds to "67", so
            // the text is "WIN RATE:67%".
            float ratio = (winCount * 100.0f / divisor);
            string percent = string.Format("{0:n0}", ratio);
            
            TextMesh ratioText = 
                transform.Find("RatioText").GetComponent<TextMesh>();
            // Since divisor is at least 1 here, the singular label appears only for exactly one
            // play.
            if (divisor < 2) {
                ratioText.text = playCount + " PLAY";
            }
            else {
                ratioText.text = playCount + " PLAYS";
            }

            TextMesh percentText = 
                transform.Find("PercentText").GetComponent<TextMesh>();
            percentText.text = "WIN RATE:" + percent + "%";
        } else {
            
            TextMesh ratioText = 
                transform.Find("RatioText").GetComponent<TextMesh>();
            ratioText.text = "";

            TextMesh percentText = 
                transform.Find("PercentText").GetComponent<TextMesh>();
            percentText.text = "";
        }
    }

        
}
