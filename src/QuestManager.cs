using UnityEngine;

/// <summary>
/// The current quests count the events the game reports here.
/// </summary>
public class QuestManager : MonoBehaviour
{
    static QuestManager _refrence = null;
    public static QuestManager Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public void GameStarted() { }
    public void GameFinished() { }
    public void Horn() { }
    public void HornForCar(CarType type) { }
    public void UsedSecondChance() { }
    public void PassedSpeedBump(bool acc, bool empty) { }
    public void GotTicket() { }
    public void NearMiss() { }
    public void BoughtSomethingFromStore() { }
    public void EarnedMoney(int n) { }
    /// <summary>
    /// True when a quest was completed in this match.
    /// </summary>
    public bool HasCompletedQuest() { return false; }
}
