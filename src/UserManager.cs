using System;
using System.Collections.Generic;
using GameServer;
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

    void Awake()
    {
        _refrence = this;
        SoldatroGames.LeagueSystem.OnInitialize += LeagueSystem_OnInitialize;
        MyUsers.Name = PlayerData.GetString("UserName", "");
        CurrentLoginState = LoginState.Offline;
        if (MyUsers.Name != "")
        {
            Server.Register(MyUsers.Name);
            CurrentLoginState = LoginState.Online;
        }
    }

    void OnDisable()
    {
        SoldatroGames.LeagueSystem.OnInitialize -= LeagueSystem_OnInitialize;
        Destroy(_refrence);
    }

    public static LoginState CurrentLoginState;
    public User MyUsers;
    public bool GetTitleDataUpdated;
    public TitleDataResponse GetTitleDataResponseData = new TitleDataResponse();
    public bool LeagueSystemInit;
    /// <summary>
    /// A friend request's answer, 0-7 (see MenuScene.Instance_OnServerResponse).
    /// </summary>
    public event Action<int> OnServerResponse;

    void LeagueSystem_OnInitialize()
    {
        LeagueSystemInit = true;
    }

    /// <summary>
    /// The login page's button: saves the name, registers it with the server and opens the Menu's first page.
    /// </summary>
    public void Login(string name)
    {
        MyUsers.Name = name;
        PlayerData.SetString("UserName", name);
        Server.Register(name);
        CurrentLoginState = LoginState.Online;
        if (MenuScene.Instance)
            MenuScene.Instance.ChangePanel(UIPanel.FirstPage);
    }

    public void FriendRequest(int number)
    {
        Server.FriendRequest(MyUsers.Name, number, code =>
        {
            if (OnServerResponse != null)
                OnServerResponse(code);
        });
    }

    public void GetServerTitleData()
    {
        Server.GetTitleData(data =>
        {
            GetTitleDataResponseData.Data = data;
            GetTitleDataUpdated = true;
        });
    }

    public void SetAdVideoToServer(int system)
    {
        Server.ReportAdView(MyUsers.Name, system);
    }
}
