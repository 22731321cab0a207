using UnityEngine;

/// <summary>
/// Shows a league goal's count rising from startNumber to endNumber.
/// </summary>
public class LeagueAlert : MonoBehaviour
{
    public class data
    {
        public LeagueRewards.LeagueMatch match;
        public int startNumber;
        public int endNumber;
    }

    public GameObject MyGameObject;

    public void Show(data d) { }
}
