using UnityEngine.SceneManagement;

/// <summary>
/// Registers the builders of the scenes SceneLoader loads, under their build-settings names.
/// </summary>
public static class GameScenes
{
    public static void Register()
    {
        SceneManager.Register("Laoder", LaoderScene.Build);
        SceneManager.Register("Menu", MenuSceneBuild.Build);
        SceneManager.Register("Map", MapScene.Build);
        SceneManager.Register("Store", StoreSceneBuild.Build);
        SceneManager.Register("MiniGamePark", MiniGameParkScene.Build);
        SceneManager.Register("TopDown", TopDownScene.Build);
    }
}
