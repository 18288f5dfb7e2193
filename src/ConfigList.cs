/*
 * Holds one shared reference to each config table, assigned in the Inspector, and Awake publishes
 * this component through the static _instance field so other scripts can reach every table.
 */
using UnityEngine;


public class ConfigList : MonoBehaviour
{
    public static ConfigList _instance;

    public LevelConfig LevelConfig;
    public RoleConfig RoleConfig;
    public RankingNameConfig RankingNameConfig;
    public RoadConfig RoadConfig;
    public IncreaseSpeedConfig IncreaseSpeedConfig;
    public JumpConfig JumpConfig;
    public CollectRoadNameConfig CollectRoadNameConfig;
    public LettersRoadNameConfig LettersRoadNameConfig;

    private void Awake()
    {
        _instance = this;
    }

    private void OnDisable()
    {
    }
}
