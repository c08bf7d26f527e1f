/*
 * A data asset holding one mission's type, its type-specific setup, its reward and its saved
 * progress.
 */
using UnityEngine;

public class Mission : ScriptableObject {

  public enum MissionClasses
  {
    TimeLimit,
    KillTarget,
    Accuracy
  };

  [Header("General")]
  public string name = "Mission Name";
  public string description = "Description";
  public MissionClasses missionType;

  [Header("Kill Target Type Setup -default none-")]
  public GameObject targetPrefab;
  //Ratio between target enemies and other type of enemies
  [Range(1, 40)]
  public int targetNumber = 1;
  /// <summary>
  /// MissionSpawner creates targetNumber times targetRatio extra enemies from mixWith, so 3 and 2
  /// give 3 targets plus 6 others.
  /// </summary>
  [Range(1, 10)]
  public int targetRatio = 1;
  public GameObject[] mixWith;

  [Header("Time Limit Type Setup (sec)")]
  public int timeLimit;

  [Header("Accuracy Type Setup")]
  public int bullets;
  public int targets;

  [Header("All Types")]
  public int reward;
  public Sprite missionImage;
  public Sprite rewardIcon;

  [Header("State")]
  public bool completed;
  public bool redeemed;
  public int bestScore;
  public int bestTime;

}
