/*
 * Drives the player's first-person weapon HUD: OnGUI draws the crosshair, the health text and the
 * game-over and pause panels on each GUI pass, while UI button callbacks handle firing, aiming,
 * weapon switching and purchases. The chosen weapon is held in SelWeapon (1 to 5), and
 * changeWeapon turns it into the one active gun object and saves it under the SelectedGun
 * preference that Start reads back. Firing the rocket launcher runs CameraJerk, which spawns a
 * rocket, counts ammunition, reloads through ReloadWeapon and starts checkHit to resolve the
 * impact after a delay. Much of the state is shared through static fields on Global and the static
 * isPause and isSnipper flags, so other components read and change the same values.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
 
 [System.Serializable]
 
 public class PlayerRotation : MonoBehaviour{
 
 	public GameObject prefebFireEffect,prefebMetal,prefebWood,prefebTerrain;
 	public GameObject rlRocket;
 	/// <summary>
 	/// Static, so every instance and any other script share one value.
 	/// </summary>
 	public static float rotationSpeed = 130;
 	public GameObject prefebRLPartical,gunFireFlamePos,gunFireFlame;
 	private GameObject firedRocket;
 	public GameObject prefabExplosion;
 	public GameObject enemyRegdollPrefab;
 	public GameObject enemyFirePos;
 	public float speed = 0.8f;
 	public int enemyPower = 2;
 	/// <summary>
 	/// Rounds left per load: playerGunBurst for the machine gun (refilled to 30), DplayerGunBurst
 	/// for the pistol (refilled to 8), rlGunBurst for the launcher (refilled to 1).
 	/// </summary>
 	public int playerGunBurst = 30, DplayerGunBurst = 8, rlGunBurst = 1;
 	public int timeReload = 0;
 	/// <summary>
 	/// DFireTime holds the whole-second time after which the launcher may fire again; fireDown sets
 	/// it.
 	/// </summary>
 	public int DtimeReload = 0, DFireTime = 0;
 	public int countReload = 90;
 	/// <summary>
 	/// Rockets left in total; CameraJerk lowers it on each launch, and at zero fireDown only plays
 	/// the empty sound.
 	/// </summary>
 	public int counterRL = 2;

 	Vector2 touchDeltaPosition;
 	public object y,x;

 	public RaycastHit hit;
 
 	public bool isLog = false;
 	
 	[System.NonSerialized]
 	public static bool isSnipper = false,isPause = false,isRocketFire = false;
 	public bool isRL = false,isReloadSec = false,isReloadDef = false,isReloadRL = false;
 
 	public bool isAdsPause = true; 
 	
 		
 	public Camera mCam;
 	public Texture snipper;
 	public GUIText uiText;
 	/// <summary>
 	/// These are read once, when the component is created, so every rectangle below uses the screen
 	/// size at that moment.
 	/// </summary>
 	float SW = Screen.width, SH = Screen.height;
 	public int levelEnemy = 0;
 	private int gunId;
 	public  PlayerProperties SPlayerProperties;
 	public LayerMask layerMask;
 	 
 	public AudioClip ReloadSound, FireSound, TTFireSound, EmptyBurstSound,RLFireSound,blastFireSound,woodSound,metalSound;
 	public AnimationClip aniFire, aniReload, aniGetHit;
 


 	Texture texFire, texFire1;
 	public GUIStyle texSnipper,texRL,texSecGun,texDifGun;
 	public Texture targetPointer, targetPointerRed;
 	Texture clockBG, clockFG;
 	 
 	public GUIStyle texResume,texRestart,texMenu;
 	Texture texBG;
 	public Texture texBGPause, texBGOver;

 	public Slider zoomSlider;
 	public Image sniperZoomImage;
 	public float clockFGMaxWidth;
 	public Camera playerCamera;
 	float startTime;
 
 	public bool isDetech = false;
 	
 	int btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight;
 
 	public GameObject cameraPos;
 	public Vector3 cameraVec;
 
 	/// <summary>
 	/// Weapon ids 1 to 3 have named fields; the two purchasable guns use the literals 4 and 5 in
 	/// weapon4Script, weapon5Script and changeWeapon.
 	/// </summary>
 	public int WEAPON_TT = 1, WEAPON_GUN = 2, WEAPON_RL = 3, SelWeapon = 1;
 	public Text healthText;
 	public GameObject buyDialog;
 
 	Rect rectFire;
 	
 	public CharacterController character;
 	public AnimationClip Die;
 	public Animator animator, RL, rifleAnimator, pistorlAnimator, rlAnimator, weaponAnimator;
 	public GameObject animator1;
 	
 	public Image gunImage;
 	public Sprite[] gunSprite;
 	
 	/// <summary>
 	/// weaponList tracks whether the weapon dialog is open. once asks the next OnGUI pass to apply
 	/// the zoom slider state after aiming is toggled.
 	/// </summary>
 	private bool weaponList = false, once = true;
 	public Image[] currentWeaponImage;
 	public Text gunName;
 	
 	public float rateOfFire = 0.1f;
 	private float rateOfFirePointer;
 	
 	public GameObject mapView;
 	
 	public Purchaser store;
 
 	public GameObject[] weaponAnimation;
 	
 	public GameObject controller, gameController;
 	/// <summary>
 	/// Scale applied to the crosshair texture size: with 0.01, a 1000-pixel-wide texture is drawn
 	/// 10 pixels wide, with its left edge at SW/2 - 5.
 	/// </summary>
 	public float point = 0.01f;
 
 	public int enemyCount;
 	
 	
 	
 
 	public virtual void Start () {		
 		// Square fire-button rectangle sized from the screen height: at 1920x1080 it sits at x
 		// 1542, y 194.4, with sides of 233.28.
 		rectFire = new Rect(SW - SH * 0.35f,SH - SH * 0.82f,SH * 0.216f,SH * 0.216f);
 		cameraVec = cameraPos.transform.position;
                 loadResources();
 		startTime = 10f;
 		
 		// At a height of 1080 this gives 358 by 46 pixels, placed at 21, 21; the int casts
 		// truncate.
 		btnHealthWidth = (int) (SH * 0.332f);
 		btnHealthHeight = (int) (SH * 0.043f);
 		btnHealthX = (int) (SH * 0.02f);
 		btnHealthY = (int) (SH * 0.02f);
 		
 		weaponAnimator.Play("weapon_dialog_out");
 
 		isSnipper = false;
 		
 		// Restores the last saved weapon, defaulting to the pistol, and shows its icon;
 		// currentWeaponImage needs an entry for every id that can be saved (1 to 5).
 		SelWeapon = PlayerPrefs.GetInt("SelectedGun", WEAPON_TT);
 		changeWeapon();
 		
 		currentWeaponImage[SelWeapon-1].gameObject.SetActive(true);
 		
 		isPause = false;
 	}
         
         public virtual void loadResources() {
 		// Each GUIStyle gets its normal background from the base name and its hover and active
 		// background from the pressed variant ending in 1 or _p.
 		texFire = (Texture) Resources.Load("fire",typeof(Texture));
 		texFire1 = (Texture) Resources.Load("fire_p", typeof (Texture));
 		
 		texSnipper.normal.background = (Texture2D) Resources.Load("zoom");
 	       	texSnipper.hover.background = (Texture2D) Resources.Load("zoom_p");
 	       	texSnipper.active.background = (Texture2D) Resources.Load("zoom_p");
 	       	
 	       	texRL.normal.background = (Texture2D) Resources.Load("texRL");
 	       	texRL.hover.background = (Texture2D) Resources.Load("texRL1");
 	       	texRL.active.background = (Texture2D) Resources.Load("texRL1");
 		
 	       	texSecGun.normal.background = (Texture2D) Resources.Load("texSecGun");
 	       	texSecGun.hover.background = (Texture2D) Resources.Load("texSecGun1");
 	       	texSecGun.active.background = (Texture2D) Resources.Load("texSecGun1");
 	       	
 	       	texDifGun.normal.background = (Texture2D) Resources.Load("texDifGun");
 	       	texDifGun.hover.background = (Texture2D) Resources.Load("texDifGun1");
 	       	texDifGun.active.background = (Texture2D) Resources.Load("texDifGun1");
 		
 		
 		
 		targetPointer = (Texture) Resources.Load("cursor", typeof(Texture));
 		targetPointerRed = (Texture) Resources.Load("red_cursor", typeof(Texture));
 		clockBG = (Texture)Resources.Load("clockBG", typeof(Texture));
 		clockFG = (Texture)Resources.Load("clockFG", typeof(Texture));
 		
 		texResume.normal.background = (Texture2D) Resources.Load("texResume");
 	       	texResume.hover.background = (Texture2D) Resources.Load("texResume1");
 	       	texResume.active.background = (Texture2D) Resources.Load("texResume1");
 
 	       	texRestart.normal.background = (Texture2D) Resources.Load("texRestart");
 	       	texRestart.hover.background = (Texture2D) Resources.Load("texRestart1");
 	       	texRestart.active.background = (Texture2D) Resources.Load("texRestart1");
 	       	
 	       	texMenu.normal.background = (Texture2D) Resources.Load("texMenu");
 	       	texMenu.hover.background = (Texture2D) Resources.Load("texMenu1");
 	       	texMenu.active.background = (Texture2D) Resources.Load("texMenu1");
 	 	      
 		texBGPause = (Texture)Resources.Load("game-paused-bg", typeof(Texture));
 		texBGOver = (Texture)Resources.Load("game-over-bg", typeof(Texture));
 	}
 
 	
 	public virtual void Update () {
 		// Both global flags must be set for this early return; isPause below is this class's
 		// static flag.
 		if (Global.isFailed && Global.isPause)
 			return;
 			
 		var gun = GameObject.Find("GunCamera").transform;
  
 		if (isPause)
 			return;
 
 		if(SPlayerProperties.GunMachine.GetComponent<Animation>().isPlaying == false && SelWeapon == WEAPON_GUN)
 		{
 			float temp = character.transform.position.y;
 			
 			Vector3 player = character.transform.position; player.y = temp; character.transform.position = player;
 		}
 		
  		// Weapon 0 matches no branch in changeWeapon, so all guns stay hidden; setting isPause
  		// then stops later Updates from reaching this point.
  		if(SPlayerProperties.playerHealth <= 0)
  		{	
  			SelWeapon = 0;
  			
  			changeWeapon();
  			
  			isPause = true;
  		}
 	}
 	
 	public virtual void setHealthColor(int health)
 	{
 		// Thresholds on the raw health value: 350 is green, 200 is yellow, 150 or less is red.
 		if(health > 300)
 			healthText.color = Color.green;
 		else if(health > 150 && health <= 300)
 			healthText.color = Color.yellow;
 		else
 			healthText.color = Color.red;
 	}
 	
 	
 	
 	public virtual void OnGUI () {
 		// OnGUI can run several times per frame, so checkTarget's raycast and the Global flags
 		// below are refreshed on each pass.
 		if(Global.isFailed || Global.isPause)
 			return;
 		
 		checkTarget();	
 		
 		if (Global.isFailed)
 			return;
 		
 		int heal = (int)Global.currentHealth; 
 		// The raw value is divided by 5 with integer division, so 350 shows as Health:70% and 499
 		// as Health:99%.
 		healthText.text = "Health:" + heal / 5 + "%";
 		
 		setHealthColor(heal);
 		
 		if ( Global.currentHealth > 0 && !Global.isPause && !Global.isFailed && !Global.levelComp)
 		{
 			if(!isDetech)
 			{
 				// With nothing aimed at, the white crosshair is drawn and ForceShoot is reset to
 				// 500. On a detected target the red one is drawn, and ForceShoot drops to 60 only
 				// when both isLastHit and isHeadShoot are set; otherwise it keeps its earlier
 				// value.
 				Global.isPointed = false;
				Global.ForceShoot = 500;				
				GUI.DrawTexture(new Rect(SW/2 - targetPointer.width * point/2, SH/2 - targetPointer.height * point / 2 ,targetPointer.width * point , targetPointer.height * point), targetPointer);
			}
 			else
 			{
 				if(Global.isLastHit)
 				{
 					Global.isPointed = true;
 					
 					if(Global.isHeadShoot)
 						Global.ForceShoot = 60;
 				}
	 			GUI.DrawTexture(new Rect(SW/2 - targetPointer.width * point/2, SH/2 - targetPointer.height * point / 2 ,targetPointer.width * point , targetPointer.height * point), targetPointerRed);
 			}
 		}
 		
 		// Game-over panel. Load runs up to its first yield inside StartCoroutine, so the activity
 		// indicator starts before LoadLevel switches to build index 1 (restart) or 0 (menu).
 		if(SPlayerProperties.playerHealth <= 0 )
 		{
 			GUI.DrawTexture (new Rect (SW * 0.2f, SH * 0.2f, SW * 0.6f, SH * 0.6f), texBGOver);
 			
 			if (GUI.Button (new Rect (SW * 0.25f, SH * 0.5f, SW * 0.18f, SH * 0.11f), string.Empty, texRestart)) {
 				StartCoroutine(Load());
 				Application.LoadLevel (1);
 			}
 			
 			if (GUI.Button (new Rect (SW * 0.57f, SH * 0.5f, SW * 0.18f, SH * 0.11f), string.Empty, texMenu)) {
 				StartCoroutine(Load());
 				Application.LoadLevel (0);
 			}
 		}
                 
 		if ( !isPause && !Global.isDialog ) {
 
 			// Keeps the helicopter clone's audio in step with the Sound preference, which is
 			// compared as the strings True and False.
 			if (GameObject.Find("Apache(Clone)") && !GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled && PlayerPrefs.GetString("Sound") == "True")
 			GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled = true;
 			
 			if ( PlayerPrefs.GetString("Sound") == "False" && GameObject.Find("Apache(Clone)"))
 			GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled = false;
	 		
	 		// Runs once after each aim toggle: entering aim shows the slider, while leaving plays
	 		// the out animation, hides the slider once the clip has played and resets the field of
	 		// view to 60.
	 		if (once) {
	 			if(isSnipper)
		 			zoomSlider.gameObject.SetActive(true);
		 		else
		 		{
		 			zoomSlider.gameObject.GetComponent<Animation>().Play("zoom_animation_out");
		 			
		 			Invoke("disableZoomBar", zoomSlider.gameObject.GetComponent<Animation>().clip.length);
		 				 			
		 			GetComponent<Camera>().fieldOfView = 60;
		 		}
		 		
		 		once = false;
	 		} 
 		}
 		
 		// The pause panel needs a living player, so after death only the game-over panel above is
 		// drawn.
 		if (isPause && SPlayerProperties.playerHealth > 0 && !CharacterEnemyAI.isCheckPointsClear) {
 			
 			print("is pause");
 			
 			if(GameObject.Find("Apache(Clone)"))
 			GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled = false;

 			GUI.DrawTexture (new Rect (SW * 0.2f, SH * 0.2f, SW * 0.6f, SH * 0.6f), texBGPause);
 				
 			if (GUI.Button (new Rect (SW * 0.375f, SH * 0.4f, SW * 0.24f, SH * 0.13f), string.Empty, texResume)) {
 				isPause = false;
 				isAdsPause = true;
 			}
 			
 			if (GUI.Button (new Rect (SW * 0.27f, SH * 0.57f, SW * 0.18f, SH * 0.11f), string.Empty, texRestart)) {
 				StartCoroutine(Load());

 				isPause = false;
 	
 				Application.LoadLevel (1);
 				
 				isAdsPause = true;
 			}
 			
 			if (GUI.Button (new Rect (SW * 0.55f, SH * 0.57f, SW * 0.18f, SH * 0.11f), string.Empty, texMenu)) {

 				StartCoroutine(Load());
 				
 				isPause = false;
 				
 				Application.LoadLevel (0);
 				
 				isAdsPause = true;
 			}
 		}
 	}

 	private void disableZoomBar()
 	{
 		zoomSlider.gameObject.SetActive(false);
 	}
 	
 	
 	// UI INPUTS
 	
 	 
 	
 	public  virtual void fireDown () {
 		// Input only counts while Global.walkState is 0.
 		if( Global.walkState == 0) {
 			
 			Global.isFire = true;
 			Global.isShoot = true;
			
 			// Throttled to once per second of whole-second time: pressing at Time.time 3.7 stores
 			// 4, so the next press is accepted after 4.0, 0.3 seconds later.
 			if ( SelWeapon == WEAPON_RL && counterRL <= 0 && Time.time > DFireTime)
 			{
 				DFireTime = (int)(Time.time + 1);
 				
 				if ( PlayerPrefs.GetString("Sound") == "True")
					AudioSource.PlayClipAtPoint ( EmptyBurstSound, transform.position);
 			}
 			else if(SelWeapon == WEAPON_RL && Time.time > DFireTime)
 			{
 				DFireTime = (int)(Time.time + 1);
 				
 				StartCoroutine(CameraJerk());
 			}
 		}
 			
 	}
 	
 	public  virtual void fireUp () {
		Global.isFire = false;
  	}
  	
 	public  virtual void aimBtnScript() {
 		if(Time.time > timeReload)
 		{
 			// Toggling is blocked until timeReload passes, so aiming can't change during a
 			// machine-gun reload; entering aim starts at a field of view of 60.
 			isSnipper = !isSnipper;
 			
 			once = true;
 			if (isSnipper)
 			{	
 				GetComponent<Camera>().fieldOfView = 60;
 				zoomSlider.value = 60;
 			}
 		}
 		
 	}
 	
 	
 	/// <summary>
 	/// Despite the name, this launches a rocket. The spawned copy is pushed along this transform's
 	/// forward axis with a force of 1800, the charge drops, and checkHit resolves the impact. With
 	/// one round per load, each shot reloads: the held rocket is hidden for one second, then shown
 	/// again unless counterRL has reached 0.
 	/// </summary>
 	public  virtual IEnumerator CameraJerk()
 	{
 		if(SelWeapon == WEAPON_RL)
 		{
 			counterRL--;
 			
 			prefebRLPartical.gameObject.SetActive(true);
 			firedRocket = Instantiate (rlRocket, rlRocket.transform.position , rlRocket.transform.rotation) as GameObject;	
 			
 			firedRocket.GetComponent<Rigidbody>().AddForce (transform.TransformDirection(new Vector3(0,0,1800)));			
 		
 			// Nudges the character 0.05 upward, using this transform's height as the base.
 			if(rlGunBurst > 0)
 			{
 				AudioSource.PlayClipAtPoint ( RLFireSound, transform.position);
 				
 				float y = transform.position.y + 0.05f;
 				
 				Vector3 player = character.transform.position;
 				
 				player.y = y;
 				
 				character.transform.position = player;
 								
 				rlGunBurst--;
 				
 				StartCoroutine(checkHit());
 			}
 			if(rlGunBurst <= 0)
 			{
 				rlRocket.gameObject.SetActive(false);
 				
 				ReloadWeapon();
 				
 				yield return new WaitForSeconds(1);
 				
 				rlRocket.gameObject.SetActive(true);
 			}
 			if (counterRL == 0)
 				rlRocket.gameObject.SetActive(false);
 		}
 	}
 	
 	/// <summary>
 	/// Refills the selected weapon. The machine gun also takes 30 from countReload and blocks
 	/// aiming for about four seconds: a reload at 12.6 stores 16. Weapons 4 and 5 have no branch.
 	/// </summary>
 	public  virtual void ReloadWeapon()
 	{
 		if(SelWeapon == WEAPON_GUN)
 		{
 			if ( PlayerPrefs.GetString("Sound") == "True")
 				AudioSource.PlayClipAtPoint ( ReloadSound, transform.position);
 				
 			SPlayerProperties.GunMachine.GetComponent<Animation>().Play("Reload");
 			
 			timeReload = (int)(Time.time + 4);
 				
 			isReloadSec = true;
 			
 			countReload -= 30;
 			
 			playerGunBurst = 30;
 		}
 		
 		if(SelWeapon == WEAPON_TT)
 		{
 			SPlayerProperties.GunTT.GetComponent<Animation>().Play("TTReload");
 			
 			DplayerGunBurst = 8;
 		}
 		
 		if(SelWeapon == WEAPON_RL)
 		{
 			prefebRLPartical.gameObject.SetActive(false);		
 			rlGunBurst = 1;
 		}
 	}
 	
 	/// <summary>
 	/// Casts a ray forward on layerMask and publishes the hit. Enemy tags and Container count as
 	/// detected. A Container seen after checkpoint 0 shows animator1 and enables its animator, and
 	/// any other hit hides it. When the ray misses, animator1 is left as it was.
 	/// </summary>
 	public virtual void checkTarget()
 	{
 		if(Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity, layerMask))
 		{
 			Global.isHit = true;
 			Global.hitPoint = hit.point;
 			
 			string targetTag = hit.collider.gameObject.tag;
 			
 			if(targetTag == "Enemy" || targetTag == "Enemy1" || targetTag == "Enemy4" || targetTag == "Enemy2" || targetTag == "Container")
 				isDetech = true;
 			else
 				isDetech = false;
 			
 			if(targetTag == "Container")
 			{
 				if(isDetech && Global.checkPoint != 0)
 				{
 					animator1.SetActive(true);
 					animator.enabled = true;
 				}
 				else if(animator1.activeSelf)
 				{
 					animator1.SetActive(false);
 					animator.enabled = false;
 				}
 			}
 			else if(animator1.activeSelf)
 			{
 				animator1.SetActive(false);
 				animator.enabled = false;
 			}
 		}
 		else
 		{
 			Global.isHit = false;
 			isDetech = false;
 		}
 	}
 	
 	/// <summary>
 	/// Casts its own ray at launch time, then waits 0.7 seconds before reacting. Enemies only get
 	/// the blast sound after 0.2 more seconds. The two named gates get an explosion and are
 	/// destroyed after 0.5 seconds. Tower, Untagged and Terrain hits get an explosion without
 	/// destroying the target.
 	/// </summary>
 	public virtual IEnumerator checkHit()
 	{
 		RaycastHit rocketHit;
 		
 		if(!Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out rocketHit, Mathf.Infinity, layerMask))
 			yield break;
 		
 		hit = rocketHit;
 		
 		if(SelWeapon == WEAPON_RL)
 		{
 			GameObject explosion;
 			
 			yield return new WaitForSeconds(0.7f);
 			
 			if(rocketHit.collider.tag == "Enemy1" || rocketHit.collider.tag == "Enemy")
 			{
 				yield return new WaitForSeconds(0.2f);
 				
 				AudioSource.PlayClipAtPoint(blastFireSound, transform.position);
 			}
 			else if(rocketHit.collider.name == "Military_gate1" || rocketHit.collider.name == "Military_gate2")
 			{
 				yield return new WaitForSeconds(0.5f);
 				
 				AudioSource.PlayClipAtPoint(blastFireSound, transform.position);
 				
 				explosion = Instantiate(prefabExplosion, rocketHit.point, transform.rotation) as GameObject;
 				
 				Destroy(explosion, 2);
 				Destroy(firedRocket);
 				
 				if(rocketHit.collider.name != "Terrain" && rocketHit.collider.tag != "Untagged")
 					Destroy(rocketHit.collider.gameObject);
 			}
 			else if(rocketHit.collider.tag == "Tower" || rocketHit.collider.tag == "Untagged" || rocketHit.collider.tag == "Terrain")
 			{
 				explosion = Instantiate(prefabExplosion, rocketHit.point, transform.rotation) as GameObject;
 				
 				AudioSource.PlayClipAtPoint(blastFireSound, transform.position);
 				
 				Destroy(explosion, 2);
 				Destroy(firedRocket);
 			}
 		}
 	}
 	
 	
 	 
 		
 	private void disableWeaponDialog()
 	{
 		weaponAnimator.enabled = false;
 		weaponAnimator.gameObject.SetActive(false);
 	}
 	
 	/// <summary>
 	/// Hides every weapon icon so the caller can show only the newly chosen one.
 	/// </summary>
 	private void disableAll()
 	{
 		for(int i = 0; i < currentWeaponImage.Length; i++)
 		{
 			currentWeaponImage[i].gameObject.SetActive(false);
 		}
 	}
 
 	/// <summary>
 	/// Plays gunOut on the weapon that is still saved, since changeWeapon saves the new choice only
 	/// later, and closes the dialog. After the clip length, gunInAnimation calls changeWeapon,
 	/// which by then sees the SelWeapon value the caller set right after this call.
 	/// </summary>
 	private void setWeaponAnimation()
 	{
		int key = PlayerPrefs.GetInt("SelectedGun", WEAPON_TT);

 		GameObject weapon = weaponAnimation[key - 1];
            
 		weapon.GetComponent<Animation>().Play("gunOut");
 			
 		weaponAnimator.Play("weapon_dialog_out");
 			
 		Invoke("disableWeaponDialog", 0.6f);
 		
 		Invoke("gunInAnimation", weapon.GetComponent<Animation>().clip.length);
 	}
 	
 	private void gunInAnimation()
 	{
 		changeWeapon();
 	}
 	
 	/// <summary>
 	/// Pistol selection. weapon2Script and weapon3Script differ only in the icon index and weapon
 	/// id, and all three reopen the controllers that weaponBtnScript hid.
 	/// </summary>
 	public virtual void weapon1Script()
 	{
        setWeaponAnimation();
        
        weaponList = !weaponList;
 			
 		controller.SetActive(true);
 			
 		this.gameController.SetActive(true);
 			
 		this.disableAll();
        
 		currentWeaponImage[0].gameObject.SetActive(true);
 			
 		SelWeapon = WEAPON_TT;
 	}
 
 	
 	
 	public virtual void weapon2Script()
 	{
 		setWeaponAnimation();
 		
 		weaponList = !weaponList;
 		
 		controller.SetActive(true);
 		
 		this.gameController.SetActive(true);
 		
 		this.disableAll();
 		
 		currentWeaponImage[1].gameObject.SetActive(true);
 		
 		SelWeapon = WEAPON_GUN;
 	}
	
 	
 	public virtual void weapon3Script()
 	{
 		setWeaponAnimation();
 		
 		weaponList = !weaponList;
 		
 		controller.SetActive(true);
 		
 		this.gameController.SetActive(true);
 		
 		this.disableAll();
 		
 		currentWeaponImage[2].gameObject.SetActive(true);
 		
 		SelWeapon = WEAPON_RL;
 	}
 	
 	
 	public virtual void weapon4Script()
 	{
 		
 
 		// Owned when the Gun1 preference is yes, and then switched at once without the gunOut
 		// animation. Otherwise the buy dialog opens, time is frozen through timeScale 0, and gunId
 		// records which gun yesBtn should buy.
 		if(PlayerPrefs.GetString("Gun1","no").Equals("yes"))
 		{
 			
 				weaponAnimator.Play("weapon_dialog_out");
 				
 				weaponList = !weaponList;
 				
 				this.disableAll();
 				
 				controller.SetActive(true);
 				
 				this.gameController.SetActive(true);
 			    
 			 	 currentWeaponImage[3].gameObject.SetActive(true);
 				
 				SelWeapon = 4;
 
 			
 			changeWeapon();
		}
 		else
 		{
 			gunName.text = "mp5k";
 			
 			gunImage.sprite = gunSprite[0];
 			
 			Time.timeScale = 0;
 			
 			buyDialog.SetActive(true);
 
 			gunId = 1;
 		}
 		
 		
 	}
 	
 	
 	public virtual void yesBtn()
 	{
 		// The store is given gunId (1 or 2), and time scale 1 resumes the game whether or not the
 		// purchase goes through.
 		store.BuyGun(gunId);
 		
 		buyDialog.SetActive(false);
 		
 		Time.timeScale = 1;
 	}
 	
 	
 	public virtual void noBtn()
 	{
 		Time.timeScale = 1;
 		
 		buyDialog.SetActive(false);
 	}
 	
 	
 	public virtual void weapon5Script()
 	{
 			// Same flow as weapon4Script, for the Gun2 preference and weapon 5.
 			if(PlayerPrefs.GetString("Gun2","no").Equals("yes"))
 		{
 				weaponAnimator.Play("weapon_dialog_out");
 			
 			weaponList = !weaponList;
 				
 				this.disableAll();
 				
 				controller.SetActive(true);
 				
 				this.gameController.SetActive(true);
 			    
 			 	 currentWeaponImage[4].gameObject.SetActive(true);
 				
 				SelWeapon = 5;
 
 			
 			changeWeapon();
		}
 		else
 		{
 			gunName.text = "UMP";
 			
 			gunImage.sprite = gunSprite[1];
 			
 			Time.timeScale = 0;
 			
 			buyDialog.SetActive(true);
 			
 			gunId = 2;
 		}
 	}
 	
 	
 	
 	
 	/// <summary>
 	/// Hides all six gun objects, then activates the one matching SelWeapon, saves it as
 	/// SelectedGun and points Global.selGun and Global.gunHitPoint at it. Any other value, such as
 	/// the 0 set on death, leaves every gun hidden and the saved choice unchanged. The pistol also
 	/// needs GunTTParent active.
 	/// </summary>
 	public virtual void changeWeapon()
 	{
 		SPlayerProperties.GunTT.SetActive(false);
 		SPlayerProperties.GunMachine.SetActive(false);
 		SPlayerProperties.RL.SetActive(false);
 		SPlayerProperties.rocketGun.SetActive(false);
 		SPlayerProperties.bazokaGun.SetActive(false);
 		SPlayerProperties.GunTTParent.SetActive(false);
 
 		if(SelWeapon == WEAPON_RL)
 		{
 			PlayerPrefs.SetInt("SelectedGun", WEAPON_RL);
 			
 			PlayerPrefs.Save();
 			
 			Global.selGun = SelWeapon;
 			
 			Global.gunHitPoint = SPlayerProperties.RL;
 			
 			SPlayerProperties.RL.SetActive(true);
 		}
 		
 		if(SelWeapon == WEAPON_GUN)
 		{
 			PlayerPrefs.SetInt("SelectedGun", WEAPON_GUN);
 			
 			PlayerPrefs.Save();
 			
 			Global.selGun = SelWeapon;
 			
 			Global.gunHitPoint = SPlayerProperties.GunMachine;
 
 			SPlayerProperties.GunMachine.SetActive(true);
 		}
 		  
 		if(SelWeapon == WEAPON_TT)
 		{
 			PlayerPrefs.SetInt("SelectedGun", WEAPON_TT);
 			PlayerPrefs.Save();
 			
 			Global.selGun = SelWeapon;
 			
 			Global.gunHitPoint = SPlayerProperties.GunTT;

 			SPlayerProperties.GunTT.SetActive(true);
 			SPlayerProperties.GunTTParent.SetActive(true);
 		}
 		
 		if(SelWeapon == 4)
 		{
 			PlayerPrefs.SetInt("SelectedGun", 4);
 			PlayerPrefs.Save();
 			
 			Global.selGun = SelWeapon;
 			
 			Global.gunHitPoint = SPlayerProperties.rocketGun;
 			
 			SPlayerProperties.rocketGun.SetActive(true);
 		}
 		
 		if(SelWeapon == 5)
 		{
 			PlayerPrefs.SetInt("SelectedGun", 5);
 			
 			PlayerPrefs.Save();
 
			Global.selGun = SelWeapon;
 			
 			Global.gunHitPoint = SPlayerProperties.bazokaGun;
 			
 			SPlayerProperties.bazokaGun.SetActive(true);
 		}
 	}
 	
 	public virtual void replayBtnScirpt()
 	{
 		// Restores normal time and Global defaults before loading scene 0.
 		Time.timeScale = 1;
 		
 		Global.loadDefaultValue();
 		Application.LoadLevel(0);
 	}
 	 
    	
    	/// <summary>
    	/// Toggles the weapon dialog. Opening it hides both controllers. Closing it shows them
    	/// again and deactivates the dialog after 0.6 seconds, the same delay setWeaponAnimation
    	/// uses.
    	/// </summary>
    	public virtual void weaponBtnScript()
 	{
        weaponAnimator.enabled = true;
        
        weaponAnimator.gameObject.SetActive(true);
 		
 		if (weaponList == false) {
 		
        	weaponList = !weaponList;

            weaponAnimator.Play("weapon_dialog_in");
            
 			controller.SetActive(false);
 			
 			gameController.SetActive(false);
 		}
 		
 		else {
 		
 			weaponList = !weaponList;
 			
 			weaponAnimator.Play("weapon_dialog_out");
 			
 			controller.SetActive(true);
 			
 			gameController.SetActive(true);
 			
 			Invoke("disableWeaponDialog", 0.6f);
 		}
 	}
 	
 	
 	// Slider Scripts
 	
 	public virtual void sliderValueChange()
 	{
 		// The slider value is used directly as the field of view, so lower values zoom in further
 		// than the 60 set when aiming starts.
 		GetComponent<Camera>().fieldOfView = zoomSlider.value;
 	}
 	
 	public virtual void onPointerEnterInSlider()
 	{
 		// While the pointer is over the slider, Global.isTouch is false; leaving restores it.
 		Global.isMove = true;
 		
 		Global.isTouch = false;
 	}
 	
 	public virtual void onPointerEixtInSlider()
 	{
 		Global.isMove = false;
 		
 		Global.isTouch = true;
 	}
 	
 	public virtual IEnumerator Load () {
 		
 		// The indicator style is an Android setting; the zero-second wait only ends the coroutine
 		// after the indicator has started.
 		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
 		
 		Handheld.StartActivityIndicator ();
 	 		
 		yield return new WaitForSeconds (0);
 	}
}
