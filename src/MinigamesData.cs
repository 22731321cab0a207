/*
 * Keeps one MinigameData entry per minigame type and exposes it through the static Instance, which
 * is set in Awake and is null before that. Each entry's high score lives in PlayerData under its
 * Name plus "mngams". Name is filled from Type only by OnValidate, which also rebuilds the
 * HighScores text shown in the inspector.
 */
using System;
using UnityEngine;

public class MinigamesData : MonoBehaviour
{

    private static MinigamesData _refrence = null;
    
    public static MinigamesData Instance => _refrence;
    
    [System.Serializable]
    public class MinigameData
    {
        [HideInInspector]
        public string Name;
        public MinigameType Type;

        public float HighScore
        {
            get => PlayerData.GetFloat(Name + "mngams",0);
            set => PlayerData.SetFloat(Name + "mngams", value);
        }

        public bool SaveNewHighScore(float score)
        {
            // Only a strictly higher score is saved; a tie returns false.
            if (score > HighScore)
            {
                HighScore = score;
                return true;
            }

            return false;
        }
    }

    public MinigameData[] Data;
    
    [Multiline]
    public string HighScores;

    private void Awake()
    {
        _refrence = this;
    }

    private void OnValidate()
    {
        HighScores = string.Empty;
        for (int i = 0; i < Data.Length; i++)
        {
            Data[i].Name = Data[i].Type.ToString();
            HighScores += Data[i].Name + ": " + Data[i].HighScore +Environment.NewLine;
        }
    }
    
    public MinigameData GetData(MinigameType type)
    {
        for (int i = 0; i < Data.Length; i++)
        {
            if (Data[i].Type == type)
            {
                return Data[i];
            }
        }

        Debug.LogError("Minigames data is null with tag: " + type,this);
        return null;
    }
}
