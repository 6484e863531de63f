/*
 * Runs a menu whose screens are stacked vertically, with the main camera's y position (0, 10, 20,
 * 30, 40 or 50) acting as the current-screen state. Update reads that height once per frame and
 * calls the matching screen handler. Each handler changes screens by moving the camera, so the
 * next frame dispatches to the new one. The main menu also shifts the camera sideways to x -30 or
 * 30 for side panels. Choices are passed on through PlayerPrefs keys such as lang, levelcomplete,
 * CurStage, CurScore and CurLevel, which ChooseLevel fills before it loads scene "1".
 */
using UnityEngine;

[System.Serializable]
public class menu : MonoBehaviour
{
	/// <summary>
	/// Shared by splash and tapscreen, which both reset it to 0 when they leave, so each timed
	/// screen counts from zero.
	/// </summary>
	private float timer;
	private float posY;
	/// <summary>
	/// Filled by the Raycast calls in mainmenu, stageselect and levelselect using the ray field
	/// that Update recomputes every frame.
	/// </summary>
	private RaycastHit hit;
	private Ray ray;
	/// <summary>
	/// Holds -10 whenever no drag is in progress, and the last pointer y in pixels during one.
	/// </summary>
	private int lastMouseY;
	private int tap;
	public GameObject textes;
	public GameObject push;
	/// <summary>
	/// Request started in Start and read by stageselect on every frame it runs.
	/// </summary>
	private WWW www1;
	
	public menu() {
		
	}
	
	/// <summary>
	/// A GameStarted object in the scene sends the camera to the splash screen (y 0) and is then
	/// destroyed, so this branch is taken once. Otherwise the menu opens directly on level select
	/// (y 50).
	/// </summary>
	public void Start ()
	{
		if (GameObject.Find("GameStarted")) {
			Vector3 pos = Camera.main.transform.position;
			pos.y = 0;
			Camera.main.transform.position = pos;
			Destroy(GameObject.Find("GameStarted").gameObject);					
		} else {
			Vector3 pos = Camera.main.transform.position;
			pos.y = 50;
			Camera.main.transform.position = pos;
		}
		www1 = new WWW("http://game-server.example/game/status.txt");
	}
	
	public void Update ()
	{
		// The height is read once before dispatch, so a handler that moves the camera cannot
		// trigger a second handler in the same frame. The exact float comparisons only match
		// heights that these methods set exactly.
		posY = Camera.main.transform.position.y;	
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (posY == 0) splash ();
		if (posY == 10) tapscreen ();
		if (posY == 20) language ();
		if (posY == 30) mainmenu ();
		if (posY == 40) stageselect ();
		if (posY == 50) levelselect ();
	}
	
	public void splash ()
	{
		// After more than 3 seconds of accumulated frame time, the camera moves to the tap screen.
		timer = timer+Time.deltaTime;
		if (timer > 3) {
			Vector3 pos = Camera.main.transform.position;
			pos.y = 10;
			Camera.main.transform.position = pos;
			timer = 0;
		}
	}
	public void tapscreen ()
	{
		timer = timer+Time.deltaTime;
		// Clicks during the first 1.7 seconds are ignored. After that, push is moved to x 0 every
		// frame until a click moves on to the language screen.
		if (timer > 1.7f) {
			Vector3 pushPos = push.transform.position;
			pushPos.x = 0;
			push.transform.position = pushPos;
			if (Input.GetMouseButtonDown(0)) {		
				Vector3 pos = Camera.main.transform.position;
				pos.y = 20;
				Camera.main.transform.position = pos;
				audio.Play();
				timer = 0;
			}
		}
	}
	public void language ()
	{
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			// Any collider hit within 100 units moves on to the main menu, even one that is not a
			// language tile. In that case lang is left as it was.
			if (Physics.Raycast(ray, out hit, 100)) {
				if (hit.collider.name == "t_rus") {
					PlayerPrefs.SetInt("lang",0);
					audio.Play ();
				}
				if (hit.collider.name == "t_eng") {
					PlayerPrefs.SetInt("lang",1);
					audio.Play ();
				}
				Vector3 pos = Camera.main.transform.position;
				pos.y = 30;
				Camera.main.transform.position = pos;
			}
		}
	}
	public void mainmenu ()
	{
		// Text dragging works only while the rules panel (x -30) is showing.
		if (Camera.main.transform.position.x == -30) slidetext();
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100)) {
			if (Camera.main.transform.position.x == 0) {					
				if (hit.collider.name == "b_back") {
					Application.Quit();
					audio.Play ();
				}
				if (hit.collider.name == "b_music") {
					// Flips the global volume between 1 and 0; a value of 0.3 would become 0.7.
					AudioListener.volume = 1-AudioListener.volume;
					audio.Play ();
				}
				if (hit.collider.name == "b_start") {
					Vector3 pos = Camera.main.transform.position;
					pos.y = 40;
					Camera.main.transform.position = pos;
					audio.Play ();
				}
				if (hit.collider.name == "b_rules") {	
					Vector3 pos = Camera.main.transform.position;
					pos.x = -30;
					Camera.main.transform.position = pos;
					audio.Play ();
				}
				if (hit.collider.name == "b_authors") {
					Vector3 pos = Camera.main.transform.position;
					pos.x = 30;
					Camera.main.transform.position = pos;
					audio.Play ();					
				}
			}	
			// These blocks run one after another on the same hit. After b_rules moves to x -30,
			// this block sees b_rules, which matches neither name, so nothing else happens that
			// frame.
			if (Camera.main.transform.position.x == -30) {					
				if (hit.collider.name == "b_back") {
					Vector3 pos = Camera.main.transform.position;
					pos.x = 0;
					Camera.main.transform.position = pos;
					audio.Play ();
				}
				if (hit.collider.name == "b_music") {
					AudioListener.volume = 1-AudioListener.volume;
					audio.Play ();
				}
			}
			if (Camera.main.transform.position.x == 30) {					
				if (hit.collider.name == "b_back") {
					Vector3 pos = Camera.main.transform.position;
					pos.x = 0;
					Camera.main.transform.position = pos;
					audio.Play ();
				}
				if (hit.collider.name == "b_music") {
					AudioListener.volume = 1-AudioListener.volume;
					audio.Play ();
				}
			}
		}
	}
	public void stageselect ()
	{
		string text="";
		
		text = www1.text;
		// Runs on every frame of the stage screen. A downloaded text of exactly "yes" stores payss
		// = 1 and quits the application.
		if (text=="yes")
		{
			PlayerPrefs.SetInt("payss", 1);
			Debug.Log("CRASH!!");
			Application.Quit();
		}
		else Debug.Log("111");	
		// Stage 2 unlocks once levelcomplete reaches 13 or more. Its tile colour is set, and lock2
		// is moved to y 999, far above every menu screen.
		if (PlayerPrefs.GetInt("levelcomplete") > 12) {
			((SpriteRenderer)GameObject.Find("level2").GetComponent(typeof(SpriteRenderer))).color = new Color(255,255,255);
			Vector3 lockPos = GameObject.Find("lock2").transform.position;
			lockPos.y = 999;
			GameObject.Find("lock2").transform.position = lockPos;				
		}		
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100)) {	
			if (hit.collider.name == "b_back") {
				Vector3 pos = Camera.main.transform.position;
				pos.y = 30;
				Camera.main.transform.position = pos;
				audio.Play ();
			}
			if (hit.collider.name == "b_music") {
				AudioListener.volume = 1-AudioListener.volume;
				audio.Play ();
			}
			if (hit.collider.name == "level1") {
				Vector3 pos = Camera.main.transform.position;
				pos.y = 50;
				Camera.main.transform.position = pos;
				PlayerPrefs.SetInt("CurStage",1);
				audio.Play ();
			}		
			if (hit.collider.name == "level2") {
				// The click sound plays even while stage 2 is locked, but the screen change and
				// CurStage happen only when it is unlocked.
				audio.Play ();
				if (PlayerPrefs.GetInt("levelcomplete") > 12) {
					Vector3 pos = Camera.main.transform.position;
					pos.y = 50;
					Camera.main.transform.position = pos;
					PlayerPrefs.SetInt("CurStage",2);
				}
			}	
		}
	}
	public void levelselect ()
	{		
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100)) {		
			if (hit.collider.name == "b_back") {
				Vector3 pos = Camera.main.transform.position;
				pos.y = 40;
				Camera.main.transform.position = pos;
				audio.Play ();
			}
			if (hit.collider.name == "b_music") {
				AudioListener.volume = 1-AudioListener.volume;
				audio.Play ();
			}
			// Called for every hit, including the back and music buttons, with the hit object's
			// name as the level number.
			ChooseLevel(hit.collider.gameObject.name); 		
		}
	}
	public void ChooseLevel (string levelName)
	{
		// Stage 2 tiles are offset by 12 so they can be compared with levelcomplete as a global
		// level index. For example, with CurStage 2, tile "3" becomes 15, which needs
		// levelcomplete of at least 15. It is then turned back into 3 and stores CurScore 30000
		// and CurLevel 15.
		int level = System.Int32.Parse(levelName);
		if (PlayerPrefs.GetInt("CurStage")==2) level=level+12;
		// Global level 1 is always allowed, but stage 2's first tile becomes 13 before this test,
		// so it still needs levelcomplete of at least 13.
		if (level <= PlayerPrefs.GetInt("levelcomplete") || level == 1) {
			if (PlayerPrefs.GetInt("CurStage")==2) level=level-12;
			if (level == 1) {
				audio.Play();
				// Any CurStage other than 1 takes the stage-2 values.
				if (PlayerPrefs.GetInt("CurStage")==1) {
					PlayerPrefs.SetInt("CurScore",1000);
					PlayerPrefs.SetInt("CurLevel",1);							
				}
				else {
					PlayerPrefs.SetInt("CurScore",20000);
					PlayerPrefs.SetInt("CurLevel",13);					
				}
			}
			if (level == 2) {
				audio.Play();
				if (PlayerPrefs.GetInt("CurStage")==1) {
					PlayerPrefs.SetInt("CurScore",1500);
					PlayerPrefs.SetInt("CurLevel",2);							
				}
				else {
					PlayerPrefs.SetInt("CurScore",25000);
					PlayerPrefs.SetInt("CurLevel",14);						
				}
			}
			if (level == 3) {
				audio.Play();
				if (PlayerPrefs.GetInt("CurStage")==1) {
					PlayerPrefs.SetInt("CurScore",2000);
					PlayerPrefs.SetInt("CurLevel",3);							
				}
				else {
					PlayerPrefs.SetInt("CurScore",30000);
					PlayerPrefs.SetInt("CurLevel",15);					
				}
			}
			if (level == 4) {
				audio.Play();
				if (PlayerPrefs.GetInt("CurStage")==1) {
					PlayerPrefs.SetInt("CurScore",2500);
					PlayerPrefs.SetInt("CurLevel",4);							
				}
				else {
					PlayerPrefs.SetInt("CurScore",35000);
					PlayerPrefs.SetInt("CurLevel",16);					
				}
			}
			if (level == 5) {
				audio.Play();
				if (PlayerPrefs.GetInt("CurStage")==1) {
					PlayerPrefs.SetInt("CurScore",3000);
					PlayerPrefs.SetInt("CurLevel",5);							
				}
				else {
					PlayerPrefs.SetInt("CurScore",40000);
					PlayerPrefs.SetInt("CurLevel",17);					
				}
			}
			if (level == 6) {
				audio.Play();
				if (PlayerPrefs.GetInt("CurStage")==1) {
					PlayerPrefs.SetInt("CurScore",5000);
					PlayerPrefs.SetInt("CurLevel",6);							
				}
				else {
					PlayerPrefs.SetInt("CurScore",45000);
					PlayerPrefs.SetInt("CurLevel",18);					
				}
			}
			if (level == 7) {
				audio.Play();
				if (PlayerPrefs.GetInt("CurStage")==1) {
					PlayerPrefs.SetInt("CurScore",6000);
					PlayerPrefs.SetInt("CurLevel",7);							
				}
				else {
					PlayerPrefs.SetInt("CurScore",50000);
					PlayerPrefs.SetInt("CurLevel",19);					
				}
			}
			if (level == 8) {
				audio.Play();
				if (PlayerPrefs.GetInt("CurStage")==1) {
					PlayerPrefs.SetInt("CurScore",7500);
					PlayerPrefs.SetInt("CurLevel",8);							
				}
				else {
					PlayerPrefs.SetInt("CurScore",55000);
					PlayerPrefs.SetInt("CurLevel",20);					
				}
			}
			if (level == 9) {
				audio.Play();
				if (PlayerPrefs.GetInt("CurStage")==1) {
					PlayerPrefs.SetInt("CurScore",9000);
					PlayerPrefs.SetInt("CurLevel",9);							
				}
				else {
					PlayerPrefs.SetInt("CurScore",65000);
					PlayerPrefs.SetInt("CurLevel",21);					
				}
			}
			if (level == 10) {
				audio.Play();
				if (PlayerPrefs.GetInt("CurStage")==1) {
					PlayerPrefs.SetInt("CurScore",11000);
					PlayerPrefs.SetInt("CurLevel",10);							
				}
				else {
					PlayerPrefs.SetInt("CurScore",75000);
					PlayerPrefs.SetInt("CurLevel",22);					
				}
			}
			if (level == 11) {
				audio.Play();
				if (PlayerPrefs.GetInt("CurStage")==1) {
					PlayerPrefs.SetInt("CurScore",14000);
					PlayerPrefs.SetInt("CurLevel",11);							
				}
				else {
					PlayerPrefs.SetInt("CurScore",85000);
					PlayerPrefs.SetInt("CurLevel",23);					
				}
			}
			if (level == 12) {
				audio.Play();
				if (PlayerPrefs.GetInt("CurStage")==1) {
					PlayerPrefs.SetInt("CurScore",18000);
					PlayerPrefs.SetInt("CurLevel",12);							
				}
				else {
					PlayerPrefs.SetInt("CurScore",99999);
					PlayerPrefs.SetInt("CurLevel",24);					
				}
			}

			// Loaded after any number that passes the unlock test. A number outside 1 to 12 sets
			// neither CurScore nor CurLevel.
			Application.LoadLevel("1");	
		}		
	}
	
	public void slidetext ()
	{
		if (Input.GetMouseButton(0)) {
			// The first frame of a press only records the pointer height, so the drag starts
			// without a jump.
			if (lastMouseY==-10) lastMouseY = (int)Input.mousePosition.y;
			else {
				Vector3 pos = textes.transform.position;
				// The pixel movement is scaled by 18 over the screen width. On a 1080-pixel-wide
				// screen, dragging up 60 pixels raises the text by 1 world unit.
				pos.y = textes.transform.position.y - (lastMouseY - Input.mousePosition.y)/Screen.width*18;
				textes.transform.position = pos;
				lastMouseY = (int)Input.mousePosition.y;
				// The clamp uses local position, so it holds the text between 0 and 10 relative to
				// its parent, whatever the world offset.
				if (textes.transform.localPosition.y < 0) {
					Vector3 localPos = textes.transform.localPosition;
					localPos.y = 0;
					textes.transform.localPosition = localPos;
				}
				if (textes.transform.localPosition.y > 10) {
					Vector3 localPos = textes.transform.localPosition;
					localPos.y = 10;
					textes.transform.localPosition = localPos;
				}
			}			
		}
		else {
			// Releasing resets the -10 marker so the next press starts a new drag.
			lastMouseY = -10;
			tap = 0;
		}
	}
}
