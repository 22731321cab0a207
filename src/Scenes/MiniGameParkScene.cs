using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The "MiniGamePark" scene: the car drives along the street (z) past parked cars; Park swings it into
/// the parking lane (x ±3.5); touching a parked car is a crash, a clean swing ends the park clip.
/// </summary>
public static class MiniGameParkScene
{
    public static void Build()
    {
        Transform root = Go("MiniGamePark").transform;
        GameObject cam = Go("ParkCamera", root).At(0, 12, 10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().transform.localRotation = Quaternion.Euler(90, 0, 0);

        MiniGamePark mg = Add<MiniGamePark>("MiniGamePark", root);
        Transform ui = mg.transform;
        mg.ScoreBoardObj = Go("ScoreBoard", ui);
        mg.ScoreBoard = Txt(mg.ScoreBoardObj.transform, "Parks");
        mg.MoveButton = Go("MoveButton", ui);
        Txt(mg.MoveButton.transform, "MoveLabel", "Start driving");
        mg.BlackScreen = Go("BlackScreen", ui);
        mg.Ratio = 1;
        mg.EveryWinCoin = 50;

        ParkMiniGame pg = mg.CarMinigameSystem = Add<ParkMiniGame>("ParkGame", root);
        pg.Core = mg;
        pg.GamePlayPanel = Go("GamePlayPanel", ui, false);
        Txt(pg.GamePlayPanel.transform, "ParkLabel", "Park!");
        pg.MyButton = Add<Image>("ParkButton", pg.GamePlayPanel.transform);
        pg.GameOverPanel = Go("GameOverPanel", ui, false);
        Transform over = pg.GameOverPanel.transform;
        Txt(over, "GameOverTitle", "Game over");
        mg.ScoreBoardGameover = Txt(over, "Score");
        mg.CoinText = Txt(over, "CoinsWon");
        mg.HighScoreObject = Go("NewHighScore", over, false);
        Txt(mg.HighScoreObject.transform, "NewHighScoreLabel", "New high score!");
        mg.HighScoreText = Txt(over, "HighScore");
        pg.TextObj = Go("Result", ui, false);
        pg.MyText = Txt(pg.TextObj.transform, "ResultText");

        pg.MapGameObject = Go("Street", root).transform;
        pg.Poses = new Transform[4];
        pg.Cars = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            pg.Poses[i] = Go("Pose" + i, pg.MapGameObject).At(-3.5f, 0, i == 0 ? -1 : i * 12 - 2).transform;
            // Parked on its pose from the start, clear of the player's car before RefreshCars runs.
            GameObject car = Go("ParkedCar" + i, pg.Poses[i]);
            car.Box(1.8f, 1.2f, 4);
            pg.Cars[i] = car.transform;
        }
        pg.Car2Transform = pg.Poses[1];
        pg.Car3Transform = pg.Poses[2];
        pg.MinCar2 = 10;
        pg.MaxCar2 = 12;
        pg.MinCar3 = 22;
        pg.MaxCar3 = 24;

        pg.MyTransform = Go("PlayerCar", root).At(-1.630005f, 0, 0).transform;
        GameObject model = pg.AniamtorGameObject = Go("PlayerCarModel", pg.MyTransform);
        model.Box(1.6f, 1.2f, 3.6f);
        ParkAnimator pa = model.AddComponent<ParkAnimator>();
        pa.p = pg;
        Animator anim = pg.MyAnimator = model.AddComponent<Animator>();
        // The park clip: the car swings into the parking lane, and the clip's end event reports a clean park.
        anim.AddEvent("Park", true, 0.4f, () =>
        {
            if (pg.CurrentParkState == ParkState.GotoPark)
                model.transform.localPosition = new Vector3(1.87f * Mathf.Sign(pg.MyTransform.position.x), 0, 0);
        });
        anim.AddEvent("Park", true, 0.8f, () =>
        {
            if (pg.CurrentParkState == ParkState.GotoPark)
                pa.EndPark();
            model.transform.localPosition = Vector3.zero;
        });
        Fill(root.gameObject);
    }
}
