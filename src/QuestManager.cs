using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The current quests count the events the game reports here.
/// </summary>
public class QuestManager : MonoBehaviour
{
    public enum QuestType { Play, Horn, HornForCar, SecondChance, SpeedBump, SpeedBumpAcc, Ticket, NearMiss, EarnMoney, StoreBuy }

    /// <summary>
    /// Progress is saved under "Quest"+Title, so titles must be unique; done when it reaches Target.
    /// </summary>
    [Serializable]
    public class Quest
    {
        public string Title;
        public QuestType Type;
        public CarType Car;
        public int Target = 1;

        public int Progress
        {
            get { return PlayerData.GetInt("Quest" + Title, 0); }
            set { PlayerData.SetInt("Quest" + Title, value); }
        }

        public bool Completed { get { return Progress >= Target; } }
    }

    static QuestManager _refrence = null;
    public static QuestManager Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public List<Quest> Quests;
    /// <summary>
    /// The quests completed since the match started (for the quest panel).
    /// </summary>
    public List<Quest> CompletedQuests = new List<Quest>();
    bool _inMatch;

    void Count(QuestType type, int n, CarType car = CarType.TaxiPeugeot206)
    {
        for (int i = 0; i < Quests.Count; i++)
        {
            Quest q = Quests[i];
            if (q.Type != type || q.Completed || (type == QuestType.HornForCar && q.Car != car))
                continue;
            q.Progress = Mathf.Min(q.Target, q.Progress + n);
            if (q.Completed)
                CompletedQuests.Add(q);
        }
    }

    public void GameStarted()
    {
        CompletedQuests.Clear();
        _inMatch = true;
    }

    public void GameFinished()
    {
        // Counted once per match, however often the game-over state is set.
        if (_inMatch)
            Count(QuestType.Play, 1);
        _inMatch = false;
    }

    public void Horn() { Count(QuestType.Horn, 1); }
    public void HornForCar(CarType type) { Count(QuestType.HornForCar, 1, type); }
    public void UsedSecondChance() { Count(QuestType.SecondChance, 1); }

    public void PassedSpeedBump(bool acc, bool empty)
    {
        Count(QuestType.SpeedBump, 1);
        if (acc)
            Count(QuestType.SpeedBumpAcc, 1);
    }

    public void GotTicket() { Count(QuestType.Ticket, 1); }
    public void NearMiss() { Count(QuestType.NearMiss, 1); }
    public void BoughtSomethingFromStore() { Count(QuestType.StoreBuy, 1); }
    public void EarnedMoney(int n) { Count(QuestType.EarnMoney, n); }

    /// <summary>
    /// True when a quest was completed in this match.
    /// </summary>
    public bool HasCompletedQuest() { return CompletedQuests.Count > 0; }
}
