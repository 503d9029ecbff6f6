using UnityEngine;

/// <summary>
/// Base of the objects AdMobController tells about a rewarded video: completed when the reward is
/// earned, closed when the rewarded video is dismissed afterwards.
/// </summary>
public class RewardAdListener : MonoBehaviour
{
  public virtual void OnRewardVideoCompleted()
  {
    Debug.Log("RewardAdListener::OnRewardVideoCompleted " + name);
  }

  public virtual void OnRewardVideoClosed()
  {
    Debug.Log("RewardAdListener::OnRewardVideoClosed " + name);
  }
}
