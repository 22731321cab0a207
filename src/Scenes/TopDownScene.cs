/*
 * Builds the lane minigame in code around one TopDownGamePlay script. The world parts (view
 * camera, input camera and touch pad, player car, road chunks, traffic, barriers and tutorial) are
 * made first and linked into the gameplay script, the car or the tutorial. The score and game-over
 * texts follow, hung on the gameplay object itself, and Fill runs last.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// The "TopDown" scene (the lane-weaving minigame): the car runs along z between traffic in lanes
/// x ±1.54. Touches are read through a separate input camera looking along +z at x = 0, so a touch
/// right of the screen's centre is x &gt; 0, on a big touch pad far below the road.
/// </summary>
public static class TopDownScene
{
    public static void Build()
    {
        Transform root = Go("TopDown").transform;
        TopDownGamePlay gp = Add<TopDownGamePlay>("TopDownGamePlay", root);
        GameObject view = Go("TopDownCamera", root).At(0, 20, 0);
        view.tag = "MainCamera";
        view.AddComponent<Camera>();
        // Looking down; the camera's -x is the road's +z, as TopDownCarMove moves it.
        view.transform.localRotation = Quaternion.Euler(90, 90, 0);
        // The input camera sits 10 units before the pad along z, so with its default rotation it
        // faces the pad straight on; it is the only camera in MyCameras.
        Camera input = Add<Camera>("InputCamera", root).At(0, -100, -10);
        gp.MyCameras = new[] { input };

        TopDownCarController pad = Add<TopDownCarController>("TouchPad", root).At(0, -100, 0);
        pad.MyTransfrom = pad.transform;
        pad.gameObject.AddComponent<UiObject>();
        pad.gameObject.Box(100, 50, 1);

        TopDownCarMove car = Add<TopDownCarMove>("PlayerCar", root);
        // One car object serves as both Mymove and Car, and its transform as both CarPosition and
        // MyTransform; one Animator below backs both MyAnimator and carAnimator.
        gp.Mymove = gp.Car = car;
        gp.CarPosition = car.MyTransform = car.transform;
        car.MyController = pad;
        car.CameraTransform = view.transform;
        car.MyAnimator = car.carAnimator = car.gameObject.AddComponent<Animator>();
        car.Col = car.gameObject.Box(1.2f, 1, 2.2f);
        car.Speed = 6;
        car.MoveRatio = 4;
        // Linear from 0 at 0 to 6 at 60, so it ends at the same value as Speed.
        car.speedCurve = AnimationCurve.Linear(0, 0, 60, 6);
        Source(car.gameObject, "Engine", 2, true);

        gp.MyChunks = new TopDownGamePlay.TopDownChunk[3];
        for (int i = 0; i < 3; i++)
        {
            Transform c = Go("Road" + i, root).At(0, 0, i * 40).transform;
            // Chunks start at z 0, 40 and 80, each with an End 40 further on, so each End meets
            // the next chunk's start. GoNumber is (i + 2) % 3, which gives 2, 0 and 1 for chunks
            // 0, 1 and 2.
            gp.MyChunks[i] = new TopDownGamePlay.TopDownChunk { Transform = c, EndTransform = Go("End", c).At(0, 0, 40).transform, GoNumber = (i + 2) % 3 };
        }
        gp.Cars = new Minigame_LayiBazi_Car[3];
        for (int i = 0; i < 3; i++)
        {
            // Traffic alternates lanes by index: x 1.54, -1.54 and 1.54 at z 30, 55 and 80.
            Minigame_LayiBazi_Car tc = Add<Minigame_LayiBazi_Car>("Traffic" + i, root).At(i % 2 == 0 ? 1.54f : -1.54f, 0, 30 + i * 25);
            tc.MyTransform = tc.transform;
            tc.MyAnimatro = tc.gameObject.AddComponent<Animator>();
            tc.Speed = 3;
            Go("Body", tc.transform).Box(1.2f, 1, 2.2f);
            gp.Cars[i] = tc;
        }
        // Last is the third car, the one farthest along z.
        gp.Last = gp.Cars[2].MyTransform;
        gp.staticObstacles = new Transform[2];
        gp.MyObstacles = new TopDownObstacle[2];
        for (int i = 0; i < 2; i++)
        {
            // Barriers stand at x ±3.5, outside both lanes, at z 10; the cones are separate
            // objects that start inactive.
            GameObject o = Go("Barrier" + i, root).At(i == 0 ? 3.5f : -3.5f, 0, 10);
            o.Box(1, 1, 1);
            gp.staticObstacles[i] = o.transform;
            gp.MyObstacles[i] = Add<TopDownObstacle>("Cone" + i, root, false);
            gp.MyObstacles[i].MyGameObject = gp.MyObstacles[i].gameObject;
        }

        TopDownTutorial tut = gp.tutorial = Add<TopDownTutorial>("Tutorial", root);
        tut.myGameObject = tut.gameObject;
        tut.input = pad;
        tut.childGameObject = Txt(tut.transform, "TutorialText", "Tap left or right of the screen to steer").gameObject;

        Transform ui = gp.transform;
        gp.ScoreBoardObj = Go("ScoreBoard", ui);
        gp.ScoreBoard = Txt(gp.ScoreBoardObj.transform, "Seconds");
        gp.GameOverPage = Page(ui, "GameOverPage", "Game over");
        gp.sb2 = Txt(gp.GameOverPage.transform, "Score");
        gp.cb = Txt(gp.GameOverPage.transform, "CoinsWon");
        gp.HighScoreText = Txt(gp.GameOverPage.transform, "HighScore");
        gp.HighscoreUIObject = Go("NewHighScore", gp.GameOverPage.transform, false);
        Txt(gp.HighscoreUIObject.transform, "NewHighScoreLabel", "New high score!");
        gp.crashSound = Source(gp.gameObject, "Crash", 1);
        gp.Ration = 10;
        gp.FirstMake = 25;
        gp.everySecondCoinReward = 0.1f;
        Fill(root.gameObject);
    }
}
