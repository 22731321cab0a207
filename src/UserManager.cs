using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's account on the game server (stand-in GameServer.Server): name and level, friend
/// requests, title data, ad views.
/// </summary>
public class UserManager : MonoBehaviour
{
    [Serializable]
    public class User
    {
        public string Name;
        public int Level;
    }

    public class TitleDataResponse
    {
        public Dictionary<string, string> Data = new Dictionary<string, string>();
    }

    static UserManager _refrence = null;
    public static UserManager Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public static LoginState CurrentLoginState;
    public User MyUsers;
    public bool GetTitleDataUpdated;
    public TitleDataResponse GetTitleDataResponseData = new TitleDataResponse();
    public bool LeagueSystemInit;
    /// <summary>
    /// A friend request's answer, 0-7 (see MenuScene.Instance_OnServerResponse).
    /// </summary>
    public event Action<int> OnServerResponse;

    public void FriendRequest(int number) { }
    public void GetServerTitleData() { }
    public void SetAdVideoToServer(int system) { }
}
