/*
 * Runs the in-game HUD and the pause, death, level-complete and navigation menus by reading shared
 * flags on Global every frame. Update refreshes score and health and applies gun hits. At zero
 * health it marks the player failed, saves the best score and starts waitForDeath, which later
 * freezes time and shows the failure panel. Pausing freezes time and hides controls; the button
 * handlers undo this, or reset Global and load a scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GUI_Script : MonoBehaviour {

	public Image healthBar;
	public Text scoreText;
	public Text bScoreText;
	public Animator rifleAnimator;
	public Animator pistorlAnimator;

	public Vector3 angle;
    public GameObject levelFailed;
    public GameObject levelComp;
    public GameObject pauseGame;
    public GameObject playerBody;
    public GameObject map;
    public GameObject health;
    public GameObject pauseBtn;
    public GameObject splashText;
    public GameObject controller;
    public GameObject aimPoint;
    public GUITexture main;
    public GUITexture bob;
    public Camera pCam;

	AdController ads;

	void Start()
	{
		// Looked up once and reused by pauseScene, waitForDeath, menuBtnScript and nextBtnScript.
		ads = FindObjectOfType (typeof(AdController)) as AdController;
	}

	void Update () {
		
		// Each enemy in Global.totEnemy is worth 100, so 7 enemies show 700.
		scoreText.text = string.Empty + Global.totEnemy * 100;
		bScoreText.text = string.Empty + PlayerPrefs.GetInt ("Score", 0);

		// player is failed
		if(Global.isFailed) {
			// Once failed, nothing below runs; only the two score labels above keep refreshing.
			return;
		}

		// gun damage
		if(Global.isFire && Global.selGun < 3) {
			// While firing with a gun index under 3, Shoot is called every frame on the Gun of
			// whatever Global.gunHitPoint holds; objects without a Gun are skipped.
			Gun gScript = Global.gunHitPoint.GetComponent<Gun>();
			if(gScript != null) {
				gScript.Shoot();
			}
		}

        // Full health is taken as 500, so 250 fills half the bar.
        healthBar.fillAmount = Global.currentHealth/500f;

        // Setting isFailed inside makes this run once, since the early return above stops later
        // frames.
        if (Global.currentHealth <= 0 && !Global.isFailed) {
			pCam.enabled = true;	
			pCam.gameObject.transform.parent.gameObject.transform.eulerAngles=new Vector3(0,0,0);
			Global.isPlayerDead = true;
			pauseBtn.SetActive(false);
			Global.isFailed = true;
			playerBody.GetComponent<Animation>().Play("Daying_on_belt");
			Global.isBulletHit = false;
			saveScore();
			// Sound stays muted until the resume, retry, menu or next button sets the volume back
			// to 1.
			AudioListener.volume = 0;
			StartCoroutine (waitForDeath ());
		}

		// pause scene
		if(Input.GetKeyDown(KeyCode.Escape)) {
			pauseScene();
		}

		// disable controller
		if(Global.levelComp && map.activeSelf) {
			// disableControl hides map, so this fires once each time the map is shown;
			// waitForDialog shows the hidden level-complete panel again two seconds later.
			disableControl();
			StartCoroutine(waitForDialog());
		}
       
		
	}

	// destroy all objects
	void DestroyGameObject() {
		splashText.SetActive (false);
		GameObject audio = GameObject.FindGameObjectWithTag ("Audio");
		if (audio != null) {
			audio.SetActive(false);
		}
		main.enabled = false;
		bob.enabled = false;
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Enemy1");
		for(int i=0; i<gameObjects.Length; i++){
			Destroy(gameObjects[i]);
		}
		gameObjects = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject[] gameObjects1 = GameObject.FindGameObjectsWithTag("Respawn");
		for(int i=0; i<gameObjects.Length; i++){
			Destroy(gameObjects[i]);
		}
		for(int i=0; i<gameObjects1.Length; i++){
			Destroy(gameObjects1[i]);
		}
	}

	// disable control object
	void disableControl() {
		map.gameObject.SetActive (false);
		controller.SetActive (false);
		levelComp.SetActive (false);
	}

	// pause scene
	void pauseScene() {
		// Ignored at zero health, so Escape during the death delay does nothing.
		if(Global.currentHealth > 0) {
			Global.isPause = true;
			Time.timeScale=0;
			pauseBtn.SetActive(false);
			pauseGame.SetActive(true);
			Global.isTouch = false;
			aimPoint.SetActive(false);
			disableControl();
            ads.showVideoAd();
            
        }
	}

	// player is failed
	IEnumerator waitForDeath() {
		// Gives the death animation time to play before time is frozen.
		yield return new WaitForSeconds(3.5f);
		pCam.enabled = false;
		Time.timeScale=0;
		disableControl();
		health.SetActive (false);
		levelFailed.SetActive (true);
		levelComp.SetActive (false);
		aimPoint.SetActive (false);
		Global.isTouch = false;
		ads.showVideoAd ();
	}

	// save score
	void saveScore() {
		// Keeps the higher score, so stored 900 and current 700 leave 900.
		PlayerPrefs.SetInt ("Score", Mathf.Max (PlayerPrefs.GetInt ("Score", 0), Global.totEnemy * 100));
	}
	
	public void pauseBtnScript() {
		if(PlayerPrefs.GetString("Sound","True")=="True"){
			GetComponent<AudioSource>().Play();
		}
		pauseScene ();
		// Only this button path mutes; pausing with Escape keeps the volume.
		AudioListener.volume = 0;
	}

	public void resumeBtnScript() {
		if(PlayerPrefs.GetString("Sound","True")=="True"){
			GetComponent<AudioSource>().Play();
		}
		// Restores time and every control that pauseScene hid.
		Time.timeScale = 1;
		Global.isPause = false;
		pauseBtn.SetActive (true);
		map.SetActive (true);
		AudioListener.volume = 1;
		levelComp.SetActive (true);
		aimPoint.SetActive (true);
		Global.isTouch = true;
		controller.SetActive (true);
		pauseGame.SetActive (false);
	}

	public void retryBtnScript() {
		if(PlayerPrefs.GetString("Sound","True")=="True"){
			GetComponent<AudioSource>().Play();
		}
		Time.timeScale=1;
		// Resets shared state before scene 1 reloads.
		Global.loadDefaultValue ();
		pauseBtn.SetActive (true);
		Global.isTouch = true;
		Application.LoadLevel(1);
		AudioListener.volume = 1;
		aimPoint.SetActive (false);
		Global.checkPoint = 0;
		Global.totEnemy = 0;
	}

	public void menuBtnScript() {
		if(PlayerPrefs.GetString("Sound","True")=="True"){
			GetComponent<AudioSource>().Play();
		}
		Time.timeScale=1;
		Global.loadDefaultValue ();
		Global.isTouch = true;
		pauseBtn.SetActive (true);
		Application.LoadLevel(0);
		AudioListener.volume = 1;
		aimPoint.SetActive (false);
		Global.checkPoint = 0;
		Global.totEnemy = 0;
		ads.showInterstitial();

	}

	public void nextBtnScript() {
		if(PlayerPrefs.GetString("Sound","True")=="True"){
			GetComponent<AudioSource>().Play();
		}
		Time.timeScale=1;
		Global.loadDefaultValue ();
		Global.isTouch = true;
		pauseBtn.SetActive (true);
		Application.LoadLevel(1);
		AudioListener.volume = 1;
		aimPoint.SetActive (false);
		Global.checkPoint = 0;
		Global.totEnemy = 0;
		// Same as retry, but moves to the next level.
		Global.currentLevel++;
      ads.showInterstitial();

	}

	IEnumerator waitForDialog() {
		yield return new WaitForSeconds (2f);
		levelComp.SetActive (true);	
	}

	void FixedUpdate () {
	}
}
