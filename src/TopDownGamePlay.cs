/*
 * Runs the endless top-down minigame. It recycles road chunks, static obstacles and traffic cars
 * ahead of the player's car and counts score as elapsed play time. Chunk recycling also runs
 * during the tutorial, while scoring, obstacles and traffic wait until it is dismissed. GameOver
 * shows results, saves the high score and stops the car. Coins go to MainManager only when the
 * player leaves through GoMenu or Refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TopDownGamePlay : MonoBehaviour {
	public Camera[] MyCameras;
	public Transform CarPosition;
	public TopDownCarMove Mymove;
	public GameObject GameOverPage;
	public TopDownTutorial tutorial;
	static TopDownGamePlay _refrence;
	public TopDownCarMove Car;
	public TopDownChunk[] MyChunks;
	public TopDownObstacle[] MyObstacles;
	public Transform[] staticObstacles;
	public Minigame_LayiBazi_Car[] Cars;
	public Transform Last;
	public GameObject ScoreBoardObj;
	public Text ScoreBoard;
	public Text sb2;
	public Text cb;
	public Text HighScoreText;
	public int MainScore;
	public float Ration;
	public float Score;
	public float StartCreatePos;
	public float FirstMake;
	public float everySecondCoinReward;
	public bool IsGameOver = false;
	public AudioSource crashSound;

	public GameObject HighscoreUIObject;

	float lastCreat;
	float x;
	float obstacleTime;
	int n = 0;
	int max;
	float obstacleLimit;

	// Use this for initialization
	void Start () {
		InputManager.InputCamerasArr = MyCameras;
		InputManager.SetActiveUIGroups(UiGroups.General);
		lastCreat = FirstMake;
		// Integer Random.Range excludes the upper bound, so 1 or 2 cars are placed in one lane
		// before x switches sides.
		max = UnityEngine.Random.Range (1,3);
		x = 1.54f;
		ScoreBoardObj.SetActive (true);
		IsGameOver = false;
		GameOverPage.SetActive (false);
		tutorial.Activate ();

		for(int i = 0; i < staticObstacles.Length; i++){
			Vector3 tmp = staticObstacles[i].position;
			tmp.z = 10f;
			staticObstacles [i].position = tmp;
		}
		SceneLoader.Instance.IAmLoaded (Scenes.Minigame_LayiBazi);

	}

	// Update is called once per frame
	void Update () {
		if (!tutorial.IsActive && !IsGameOver) {
			Score += Time.deltaTime;
			// For example, Ration 10 and Score 3.46 give MainScore 35.
			MainScore = Mathf.RoundToInt (Ration * Score);
			ScoreBoard.text = Score.ToString ("0");
		}

		for(int i = 0 ; i < MyChunks.Length; i++){
		
			// A chunk whose end falls more than 10 units behind the car moves to the end of chunk
			// GoNumber.
			if(MyChunks[i].EndTransform.position.z < CarPosition.position.z - 10){
				MyChunks[i].Transform.position = MyChunks[MyChunks[i].GoNumber].EndTransform.position;
			}

		}
		if (tutorial.IsActive) {
			return;
		}

		obstacleTime += Time.deltaTime;
		// obstacleLimit starts at 0, so the first obstacle is placed on the first frame after the
		// tutorial and later ones every 3.5 to 5.5 seconds.
		if(obstacleTime >= obstacleLimit){
			obstacleLimit = UnityEngine.Random.Range (3.5f, 5.5f);
			obstacleTime = 0;
			int index = -1;
			int count = 0;
			// Draws random static obstacles until one lies at least 15 units behind the car,
			// giving up after about 100 tries.
			do{
				if(count++> 100){
					Debug.Log("NO_OBSTACLES_FOUND");
					break;
				}
				index = UnityEngine.Random.Range(0,staticObstacles.Length);
			}while(Car.MyTransform.position.z - staticObstacles[index].position.z < 15);

			// The obstacle keeps its distance from the centre but moves to the car's side of the
			// road, and turns 180 degrees when its side changes.
			float obstacleX = Mathf.Abs (staticObstacles[index].position.x);
			if(Car.MyTransform.position.x < 0){
				obstacleX = -obstacleX;
			}
			if((staticObstacles[index].position.x > 0) != (obstacleX > 0)){
				staticObstacles[index].Rotate(new Vector3(0,180,0));
			}
			staticObstacles[index].position = new Vector3(obstacleX,staticObstacles[index].position.y,Car.MyTransform.position.z + 25f);

		}

		for(int i = 0; i < Cars.Length; i++){
			if(Cars[i].MyTransform.position.z < Car.MyTransform.position.z - 15f){
				int spacingFactor = 1;
				if(UnityEngine.Random.value < .5f){
					spacingFactor = 2;
				}
				n++;
				if(n == max){
					n = 0; 
					max =UnityEngine.Random.Range (1,3);
					x = -x;
				}
				// Spacing chains from the last placed car: with FirstMake 20 the car lands 18 to
				// 22 units beyond Last, and half the time 36 to 44.
				lastCreat = Last.position.z  + (FirstMake + UnityEngine.Random.Range(-FirstMake / 10f,FirstMake / 10f)) * spacingFactor ;
				Cars[i].SetPos(new Vector3(x,0,lastCreat));
				Last = Cars[i].MyTransform;
			}else{
				if(Cars[i].MyTransform.position.z > Car.MyTransform.position.z ){
					if(Mathf.Abs(Car.MyTransform.position.z - Cars[i].MyTransform.position.z)< 15){
						Cars[i].GoToNextLine();
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the first pooled obstacle whose GameObject is inactive, or null when all are in use.
	/// </summary>
	public TopDownObstacle GetFreeObstalce(){
		for(int i = 0 ; i < MyObstacles.Length;i++){
			if(!MyObstacles[i].MyGameObject.activeSelf){
				return MyObstacles[i];
			}
		}
		return null;
	}

	public void GameOver(){
		// Keeps repeated trigger hits from replaying the crash and saving the score twice.
		if(IsGameOver){
			return;
		}
		crashSound.Play ();
		Car.GetComponent<AudioSource> ().Stop ();
		sb2.text = MainScore.ToString ("0");
		cb.text = Mathf.RoundToInt (MainScore * everySecondCoinReward).ToString ();

		MinigamesData.MinigameData p = MinigamesData.Instance.GetData (MinigameType.LayiBazi);
		NewHighscore(p.SaveNewHighScore (MainScore));
		HighScoreText.text = p.HighScore.ToString ("0");
		ScoreBoardObj.SetActive (false);
		IsGameOver = true;
		GameOverPage.SetActive (true);
		Mymove.CurrentLive = TopDownCarStateLive.Dead;
	}

	public void NewHighscore(bool highscore){
		HighscoreUIObject.SetActive (highscore);
	}

	public void GoMenu(){
		AddCoin ();
		SceneLoader.Instance.Load (Scenes.Menu);
	}
	public void Refresh(){
		AddCoin ();
		SceneLoader.Instance.Load (Scenes.Minigame_LayiBazi);
	}
	/// <summary>
	/// Nothing is added when no MainManager exists.
	/// </summary>
	void AddCoin(){
		if(MainManager.Instance != null){
			MainManager.Instance.Coin += Mathf.RoundToInt (MainScore * everySecondCoinReward);
		}
	}
	[System.Serializable]
	public class TopDownChunk{
		public Transform Transform;
		public Transform EndTransform;
		/// <summary>
		/// Index in MyChunks of the chunk this one is placed after when it is recycled.
		/// </summary>
		public int GoNumber;
	}

	public static TopDownGamePlay Instance{
		get{
			return _refrence;
		}
	}
	void Awake(){
		
		_refrence = this;
	}
}
