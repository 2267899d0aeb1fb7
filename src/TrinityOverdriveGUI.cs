/*
 * Draws the player's HUD and animates a three-weapon selector dial. Start loads textures from
 * Resources and builds one full-screen GUITexture background per weapon. Each Update recomputes
 * the health-bar clip, slides the backgrounds, turns the dial when WeaponSelection's choice
 * differs from prevWeapon, and flashes a weapon icon whose level reads 3. The BossHealthLoad
 * methods each read one boss's health into the shared boss-bar rect and texture. OnGUI then draws
 * score, level, health, the boss bar, lives and the dial from that state. The three angle fields,
 * switching and prevWeapon are shared between SetActiveWeapon and the Animate methods.
 */
using UnityEngine;
using Assets.Script.EnemyBehavior.IkarugaBossFaith;

public class TrinityOverdriveGUI : MonoBehaviour {
	
	Texture iceBG;
	Texture fireBG;
	Texture lightningBG;
	GameObject iceBGObject;
	GameObject fireBGObject;
	GameObject lightningBGObject;
	GameObject boss;
	GUITexture iceBGGUI;
	GUITexture fireBGGUI;
	GUITexture lightningBGGUI;
	
	Texture iceWeapon;
	Texture fireWeapon;
	Texture lightningWeapon;
	
	Texture iceWeaponOVERDRIVE;
	Texture fireWeaponOVERDRIVE;
	Texture lightningWeaponOVERDRIVE;
	bool iceOverdriveReady;
	/// <summary>
	/// Each draw flag flips every fifth frame while its weapon's level reads 3, so OnGUI alternates
	/// between the normal and the overdrive icon.
	/// </summary>
	bool drawIceOverdrive;
	bool fireOverdriveReady;
	bool drawFireOverdrive;
	bool lightningOverdriveReady;
	bool drawLightningOverdrive;
	
	/// <summary>
	/// Dial angles in degrees. At rest the selected weapon sits at 0 and the other two at +60 and
	/// -60. During a turn all three move by the same amount.
	/// </summary>
	float fireWeaponRot;
	float iceWeaponRot = 60f;
	float lightningWeaponRot = -60f;
	public float weaponRotSpeed = 400f;
	/// <summary>
	/// The weapon the dial last settled on. Its default of 0 matches fire's starting angle of 0.
	/// </summary>
	int prevWeapon;
	Rect healthBox;
	Rect healthCrop;
	Rect bossHealthCrop;
	Texture healthBar;
	Texture bossHealthBar;
	Texture bossHurtBar;
	Texture bossHealthBarBG;
	Texture bossTex;
	
	Texture lifeIcon;
	int maxhealth;
	int bossMaxHealth;
	
	public Font upgradeFont;
	public Font scoreFont;
	/// <summary>
	/// Set by Update when the selection differs from prevWeapon. Cleared only when an Animate
	/// method reaches its rest pose.
	/// </summary>
	private bool switching;
	
	public Enrage Uzura;
	string bossName;
	/// <summary>
	/// The boss hp seen on the previous load call; it is compared against to detect damage. OnGUI
	/// hides the boss fill when it is 0 or less.
	/// </summary>
	private int localBossHealth;
	
	// Use this for initialization
	void Start () {
		healthBox = new Rect(-Screen.width/9f, Screen.height-Screen.height/16f, Screen.width/1.8f, Screen.height/18f);
		healthCrop = new Rect(0,0,healthBox.width, healthBox.height);
		// Read once here, so a full bar means the hp the ship had at Start.
		maxhealth = gameObject.GetComponent<ShipControl> ().hp;
		
		
		fireBG = Resources.Load ("FireBG") as Texture;
		iceBG = Resources.Load ("IceBG") as Texture;
		lightningBG = Resources.Load ("LightningBG") as Texture;
		
		healthBar = Resources.Load("HealthBar") as Texture;
		bossHealthBar = Resources.Load("BossHealth") as Texture;
		bossHurtBar = Resources.Load("BossHealthHURT") as Texture;
		bossHealthBarBG = Resources.Load("BossHealthBG") as Texture;
		
		fireWeapon = Resources.Load("FireWeapon") as Texture;
		iceWeapon = Resources.Load("IceWeapon") as Texture;
		lightningWeapon = Resources.Load("LightningWeapon") as Texture;
		
		fireWeaponOVERDRIVE = Resources.Load("FireWeaponOVERDRIVE") as Texture;
		iceWeaponOVERDRIVE = Resources.Load("IceWeaponOVERDRIVE") as Texture;
		lightningWeaponOVERDRIVE = Resources.Load("LightningWeaponOVERDRIVE") as Texture;
		
		lifeIcon = Resources.Load("lifeIcon") as Texture;
		
		
		// Placed at the origin with zero scale, so the GUITexture is sized purely by its
		// pixelInset in pixels.
		fireBGObject = new GameObject();
		fireBGObject.transform.position = Vector3.zero;
		fireBGObject.transform.localScale = Vector3.zero;
		fireBGGUI = fireBGObject.AddComponent<GUITexture>();
		fireBGGUI.texture = fireBG;
		// Fire starts on screen. Ice is parked one screen width to the right and lightning one to
		// the left.
		fireBGGUI.pixelInset = new Rect(0,0, Screen.width, Screen.height);
		
		iceBGObject = new GameObject();
		iceBGObject.transform.position = Vector3.zero;
		iceBGObject.transform.localScale = Vector3.zero;
		iceBGGUI = iceBGObject.AddComponent<GUITexture>();
		iceBGGUI.texture = iceBG;
		iceBGGUI.pixelInset = new Rect(Screen.width,0, Screen.width, Screen.height);
		
		lightningBGObject = new GameObject();
		lightningBGObject.transform.position = Vector3.zero;
		lightningBGObject.transform.localScale = Vector3.zero;
		lightningBGGUI = lightningBGObject.AddComponent<GUITexture>();
		lightningBGGUI.texture = lightningBG;
		lightningBGGUI.pixelInset = new Rect(-Screen.width,0, Screen.width, Screen.height);
		
	}
	
	// Update is called once per frame
	void Update () {
		int hp = gameObject.GetComponent<ShipControl>().hp;
		// The texture keeps its screen position while the clip group slides left by offset, hiding
		// the bar's right end. Example: with a screen width of 920, full loss hides 400 px; at
		// half hp, offset is 200, so 200 px are clipped.
		float offset = (1-((float)hp / maxhealth)) * (Screen.width/2.3f);
		healthBox = new Rect(-Screen.width/9f - offset, Screen.height-Screen.height/16f, Screen.width/1.8f, Screen.height/18f);
		healthCrop = new Rect(offset,0, healthBox.width, healthBox.height);
		// During a turn prevWeapon still holds the old weapon, so switching stays true until the
		// animation records the new one.
		if(prevWeapon != gameObject.GetComponent<WeaponSelection>().selectedWeapon)
			switching = true;
		SetActiveWeapon(gameObject.GetComponent<WeaponSelection>().selectedWeapon);
		
		// Index 0 is fire, 1 is ice and 2 is lightning, matching the icons in OnGUI. The displayed
		// level is the stored value plus 1, so a stored 2 triggers flashing.
		if(ScoreTracker.weaponLevels[0] + 1 == 3) {
			fireOverdriveReady = true;
			if(Time.frameCount%5 == 0)
				drawFireOverdrive = !drawFireOverdrive;
		}
		else {
			// Clearing the flag shows the normal icon again as soon as the level leaves 3.
			drawFireOverdrive = false;
		}
		
		if(ScoreTracker.weaponLevels[1] + 1 == 3) {
			iceOverdriveReady = true;
			if(Time.frameCount%5 == 0)
				drawIceOverdrive = !drawIceOverdrive;
		}
		else {
			drawIceOverdrive = false;
		}
		
		if(ScoreTracker.weaponLevels[2] + 1 == 3) {
			lightningOverdriveReady = true;
			if(Time.frameCount%5 == 0)
				drawLightningOverdrive = !drawLightningOverdrive;
		}
		else {
			drawLightningOverdrive = false;
		}
		
		
	}
	
	/// <summary>
	/// The boss is found by name on every call. y is the pixels lost from the half-height bar. The
	/// rect stays centred on Screen.height/2 and shrinks from both ends. Example: with a 400-px
	/// texture the full bar is 200 tall; at half hp, y is 100 and the bar is 100 tall.
	/// </summary>
	void BossHealthLoad() {
		boss = GameObject.Find("BossBody");
		int max = boss.GetComponent<BossEnemyHangar>().MaxHealth;
		int hp = boss.GetComponent<BossEnemyHangar>().hp;
		float y = (1-((float)hp / max)) * bossHealthBar.height/2f;
		bossHealthCrop = new Rect(0,Screen.height/2 - bossHealthBar.height/4 + y/2, bossHealthBar.width/2, bossHealthBar.height/2 - y);
		
		// The hurt texture shows for any call where hp differs from the previous call's value.
		if(localBossHealth == hp)
			bossTex = bossHealthBar;
		else
			bossTex = bossHurtBar;
		bossName = "Claw Wing";
		
		localBossHealth = hp;
	}
	
	void BossHealthLoadThrusters() {
		// Same bar math as BossHealthLoad, fed by the thruster port's health.
		boss = GameObject.Find("ThrusterPort");
		int max = boss.GetComponent<ThrustersBehavior>().MaxHealth;
		int hp = boss.GetComponent<ThrustersBehavior>().hp;
		float y = (1-((float)hp / max)) * bossHealthBar.height/2f;
		bossHealthCrop = new Rect(0,Screen.height/2 - bossHealthBar.height/4 + y/2, bossHealthBar.width/2, bossHealthBar.height/2 - y);
		
		if(localBossHealth == hp)
			bossTex = bossHealthBar;
		else
			bossTex = bossHurtBar;
		bossName = "Thruster Port";
		
		localBossHealth = hp;
	}
	
	void BossHealthLoadMissileTurret() {
		// Same bar math, fed by the missile wall's health.
		boss = GameObject.Find("MissleWall");
		int max = boss.GetComponent<Phase2Boss>().MaxHealth;
		int hp = boss.GetComponent<Phase2Boss>().hp;
		float y = (1-((float)hp / max)) * bossHealthBar.height/2f;
		bossHealthCrop = new Rect(0,Screen.height/2 - bossHealthBar.height/4 + y/2, bossHealthBar.width/2, bossHealthBar.height/2 - y);
		
		if(localBossHealth == hp)
			bossTex = bossHealthBar;
		else
			bossTex = bossHurtBar;
		bossName = "Missile Wall";
		
		localBossHealth = hp;
	}
	
	void BossHealthLoadControlTower() {
		// Same bar math, fed by the control tower's health.
		boss = GameObject.Find("ControlTower");
		int max = boss.GetComponent<ControlTowerBehavior>().MaxHealth;
		int hp = boss.GetComponent<ControlTowerBehavior>().hp;
		float y = (1-((float)hp / max)) * bossHealthBar.height/2f;
		bossHealthCrop = new Rect(0,Screen.height/2 - bossHealthBar.height/4 + y/2, bossHealthBar.width/2, bossHealthBar.height/2 - y);
		
		if(localBossHealth == hp)
			bossTex = bossHealthBar;
		else
			bossTex = bossHurtBar;
		bossName = "Control Tower";
		
		localBossHealth = hp;
	}
	
	void BossHealthLoadUzura() {
		// The maximum is fixed at 14 here instead of being read from the boss; hp comes from
		// Enrage.numHealth.
		int max = 14;
		int hp = Uzura.numHealth;
		float y = (1-((float)hp / max)) * bossHealthBar.height/2f;
		bossHealthCrop = new Rect(0,Screen.height/2 - bossHealthBar.height/4 + y/2, bossHealthBar.width/2, bossHealthBar.height/2 - y);
		
		if(localBossHealth == hp)
			bossTex = bossHealthBar;
		else
			bossTex = bossHurtBar;
		bossName = "Uzura";
		
		localBossHealth = hp;
	}
	
	void OnGUI() {
		// The whole HUD is hidden while either ScoreTracker flag is set.
		if(!ScoreTracker.levelEnd && !ScoreTracker.helping) {
			GUI.skin.label.font = scoreFont;
			GUI.skin.label.fontSize = 31;
			// Each text is drawn first in black, offset by about 0.1% of the screen, then in white
			// on top, giving a drop shadow.
			GUI.contentColor = Color.black;
			//Score Text
			GUI.Label(new Rect(Screen.width*.011f,Screen.height*.003f,Screen.width,Screen.height),"Score\n"+string.Format("{0:000000}", ScoreTracker.score));
			//Level Text
			GUI.Label(new Rect(Screen.width-(Screen.width*.219f),Screen.height*.003f,Screen.width,Screen.height),"Level\n");
			
			GUI.Label(new Rect(Screen.width - (Screen.width*.089f),Screen.height*.061f,Screen.width,Screen.height),string.Format("{0:00}", ScoreTracker.level));
			
			GUI.contentColor = Color.white;
			GUI.Label(new Rect(Screen.width*.010f,Screen.height*.002f,Screen.width,Screen.height),"Score\n"+string.Format("{0:000000}", ScoreTracker.score));
			//Level Text
			GUI.Label(new Rect(Screen.width-(Screen.width*.220f),Screen.height*.002f,Screen.width,Screen.height),"Level\n");
			
			GUI.Label(new Rect(Screen.width - (Screen.width*.090f),Screen.height*.060f,Screen.width,Screen.height),string.Format("{0:00}", ScoreTracker.level));
			
			// The group clips the bar to healthBox; healthCrop positions the texture inside it.
			GUI.BeginGroup(healthBox);
			GUI.DrawTexture(healthCrop, healthBar);
			GUI.EndGroup();
			
			//Boss bar
			if(bossHealthCrop.y != 0) {
				GUI.DrawTexture(new Rect(-2, -2, Screen.width, Screen.height), bossHealthBarBG);
				if(localBossHealth > 0) {
					GUI.DrawTexture(bossHealthCrop, bossTex);
				}
				
				GUI.BeginGroup(new Rect(0,0,Screen.width, Screen.height));
				// Rotating 90° about the screen centre writes the boss name vertically. The
				// matching -90° below restores the matrix for later drawing.
				GUIUtility.RotateAroundPivot(90f, new Vector2(Screen.width/2, Screen.height/2));
				GUI.skin.label.fontSize = 22;
				// Moving the label 9 px left per character roughly centres names of different
				// lengths.
				GUI.Label(new Rect(250-(bossName.Length*9), 524, 200,200),bossName);
				GUIUtility.RotateAroundPivot(-90f, new Vector2(Screen.width/2, Screen.height/2));
				GUI.EndGroup();
			}
			
			//Lives Sprites
			for(int i = 0;i<ScoreTracker.lives; i++)
					GUI.DrawTexture(new Rect(5 + (i*lifeIcon.width/2f), 530, lifeIcon.width/2, lifeIcon.height/2), lifeIcon);
			
			//Upgrade Text
			GUI.skin.label.font = upgradeFont;
			GUI.BeginGroup(new Rect(0,0,Screen.width, Screen.height));
			// Every weapon icon uses the same bottom-right rect, rotated about the bottom-right
			// corner by its dial angle. The selected weapon, at 0, sits in the corner; the others
			// are swung 60° away.
			GUIUtility.RotateAroundPivot(fireWeaponRot, new Vector2(Screen.width, Screen.height));
			if(!drawFireOverdrive)
				GUI.DrawTexture(new Rect(Screen.width - (Screen.width*.200f), Screen.height - (Screen.height*.1678f), Screen.width*0.2f, Screen.height*0.1678f), fireWeapon);
			else
				GUI.DrawTexture(new Rect(Screen.width - (Screen.width*.200f), Screen.height - (Screen.height*.1678f), Screen.width*0.2f, Screen.height*0.1678f), fireWeaponOVERDRIVE);
			
			GUI.contentColor = Color.black;
			// Shows the stored level plus 1, with the same black-then-white shadow as the score.
			GUI.Label(new Rect(Screen.width - (Screen.width*.099f), Screen.height - (Screen.height*.0823f),50,50),"" + (ScoreTracker.weaponLevels[0] + 1));
			GUI.contentColor = Color.white;
			GUI.Label(new Rect(Screen.width - (Screen.width*.1f), Screen.height - (Screen.height*.0833f),50,50),"" + (ScoreTracker.weaponLevels[0] + 1));
			GUI.EndGroup();
			GUIUtility.RotateAroundPivot(-fireWeaponRot, new Vector2(Screen.width, Screen.height));
			
			GUI.BeginGroup(new Rect(0,0,Screen.width, Screen.height));
			GUIUtility.RotateAroundPivot(iceWeaponRot, new Vector2(Screen.width, Screen.height));
			if(!drawIceOverdrive)
				GUI.DrawTexture(new Rect(Screen.width - (Screen.width*.200f), Screen.height - (Screen.height*.1678f), Screen.width*0.2f, Screen.height*0.1678f), iceWeapon);
			else
				GUI.DrawTexture(new Rect(Screen.width - (Screen.width*.200f), Screen.height - (Screen.height*.1678f), Screen.width*0.2f, Screen.height*0.1678f), iceWeaponOVERDRIVE);
			
			GUI.contentColor = Color.black;
			GUI.Label(new Rect(Screen.width - (Screen.width*.099f), Screen.height - (Screen.height*.0823f),50,50),"" + (ScoreTracker.weaponLevels[1] + 1));
			GUI.contentColor = Color.white;
			GUI.Label(new Rect(Screen.width - (Screen.width*.1f), Screen.height - (Screen.height*.0833f),50,50),"" + (ScoreTracker.weaponLevels[1] + 1));
			GUI.EndGroup();
			GUIUtility.RotateAroundPivot(-iceWeaponRot, new Vector2(Screen.width, Screen.height));
			
			GUI.BeginGroup(new Rect(0,0,Screen.width, Screen.height));
			GUIUtility.RotateAroundPivot(lightningWeaponRot, new Vector2(Screen.width, Screen.height));
			if(!drawLightningOverdrive)
				GUI.DrawTexture(new Rect(Screen.width - (Screen.width*.200f), Screen.height - (Screen.height*.1678f), Screen.width*0.2f, Screen.height*0.1678f), lightningWeapon);
			else
				GUI.DrawTexture(new Rect(Screen.width - (Screen.width*.200f), Screen.height - (Screen.height*.1678f), Screen.width*0.2f, Screen.height*0.1678f), lightningWeaponOVERDRIVE);
			
			GUI.contentColor = Color.black;
			GUI.Label(new Rect(Screen.width - (Screen.width*.099f), Screen.height - (Screen.height*.0823f),50,50),"" + (ScoreTracker.weaponLevels[2] + 1));
			GUI.contentColor = Color.white;
			GUI.Label(new Rect(Screen.width - (Screen.width*.1f), Screen.height - (Screen.height*.0833f),50,50),"" + (ScoreTracker.weaponLevels[2] + 1));
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Backgrounds snap at once: the selected one at x 0 and the others one screen width aside.
	/// Only the dial animates, through the Animate method chosen by prevWeapon.
	/// </summary>
	void SetActiveWeapon(int activeWeapon) {
		if(activeWeapon == 0) {
			fireBGGUI.pixelInset = new Rect(0,0, Screen.width, Screen.height);
			iceBGGUI.pixelInset = new Rect(Screen.width,0, Screen.width, Screen.height);
			lightningBGGUI.pixelInset = new Rect(-Screen.width,0, Screen.width, Screen.height);
			// A switch back to prevWeapon mid-turn turns back from the side the dial has reached.
			if(switching && prevWeapon == 0)
				prevWeapon = fireWeaponRot > 0 ? 2 : 1;
			if(switching && prevWeapon == 2)
				AnimateLightningToFire();
			else if(switching && prevWeapon == 1)
				AnimateIceToFire();
		}
		else if(activeWeapon == 1) {
			fireBGGUI.pixelInset = new Rect(Screen.width,0, Screen.width, Screen.height);
			iceBGGUI.pixelInset = new Rect(0,0, Screen.width, Screen.height);
			lightningBGGUI.pixelInset = new Rect(-Screen.width,0, Screen.width, Screen.height);
			// Same rule for ice. Ice's angle rises while turning toward fire, so a positive angle
			// sends the dial back via AnimateFireToIce; a negative one sends it back via
			// AnimateLightningToIce.
			if(switching && prevWeapon == 1)
				prevWeapon = iceWeaponRot > 0 ? 0 : 2;
			if(switching && prevWeapon == 0)
				AnimateFireToIce();
			if(switching && prevWeapon == 2)
				AnimateLightningToIce();
		}
		else {
			fireBGGUI.pixelInset = new Rect(Screen.width,0, Screen.width, Screen.height);
			iceBGGUI.pixelInset = new Rect(-Screen.width,0, Screen.width, Screen.height);
			lightningBGGUI.pixelInset = new Rect(0,0, Screen.width, Screen.height);
			// Lightning's angle falls while turning toward fire, so a negative angle picks
			// AnimateFireToLightning to reverse.
			if(switching && prevWeapon == 2)
				prevWeapon = lightningWeaponRot < 0 ? 0 : 1;
			if(switching && prevWeapon == 0)
				AnimateFireToLightning();
			if(switching && prevWeapon == 1)
				AnimateIceToLightning();
		}
	}
	
	/// <summary>
	/// All angles fall at weaponRotSpeed degrees per second; at 400, a 60° turn takes 0.15 s. The
	/// last step may overshoot, for example to -62. The next call snaps to the exact rest angles
	/// and records the current selection.
	/// </summary>
	void AnimateFireToIce() {
		if(fireWeaponRot > -60) {
			fireWeaponRot -= weaponRotSpeed * Time.deltaTime;
			iceWeaponRot -= weaponRotSpeed * Time.deltaTime;
			lightningWeaponRot -= weaponRotSpeed * Time.deltaTime;
		}
		else {
			fireWeaponRot = -60;
			iceWeaponRot = 0;
			lightningWeaponRot = 60;
			switching = false;
			prevWeapon = gameObject.GetComponent<WeaponSelection>().selectedWeapon;
		}
	}
	
	/// <summary>
	/// Angles rise until fire reaches 0, then snap to the fire rest pose.
	/// </summary>
	void AnimateIceToFire() {
		if(fireWeaponRot < 0) {
			fireWeaponRot += weaponRotSpeed * Time.deltaTime;
			iceWeaponRot += weaponRotSpeed * Time.deltaTime;
			lightningWeaponRot += weaponRotSpeed * Time.deltaTime;
		}
		else {
			fireWeaponRot = 0;
			iceWeaponRot = 60;
			lightningWeaponRot = -60;
			switching = false;
			prevWeapon = gameObject.GetComponent<WeaponSelection>().selectedWeapon;
		}
	}
	
	/// <summary>
	/// Angles rise until fire reaches 60, then snap to the lightning rest pose (lightning at 0).
	/// </summary>
	void AnimateFireToLightning() {
		if(fireWeaponRot < 60) {
			fireWeaponRot += weaponRotSpeed * Time.deltaTime;
			iceWeaponRot += weaponRotSpeed * Time.deltaTime;
			lightningWeaponRot += weaponRotSpeed * Time.deltaTime;
		}
		else {
			fireWeaponRot = 60;
			iceWeaponRot = -60;
			lightningWeaponRot = 0;
			switching = false;
			prevWeapon = gameObject.GetComponent<WeaponSelection>().selectedWeapon;
		}
	}
	
	/// <summary>
	/// Angles fall until fire reaches 0, then snap to the fire rest pose.
	/// </summary>
	void AnimateLightningToFire() {
		if(fireWeaponRot > 0) {
			fireWeaponRot -= weaponRotSpeed * Time.deltaTime;
			lightningWeaponRot -= weaponRotSpeed * Time.deltaTime;
			iceWeaponRot -= weaponRotSpeed * Time.deltaTime;
		}
		else {
			fireWeaponRot = 0;
			iceWeaponRot = 60;
			lightningWeaponRot = -60;
			switching = false;
			prevWeapon = gameObject.GetComponent<WeaponSelection>().selectedWeapon;
		}
	}
	
	/// <summary>
	/// Angles rise until ice reaches 0, then snap to the ice rest pose (fire -60, lightning 60).
	/// </summary>
	void AnimateLightningToIce() {
		if(iceWeaponRot < 0) {
			fireWeaponRot += weaponRotSpeed * Time.deltaTime;
			iceWeaponRot += weaponRotSpeed * Time.deltaTime;
			lightningWeaponRot += weaponRotSpeed * Time.deltaTime;
		}
		else {
			fireWeaponRot = -60;
			iceWeaponRot = 0;
			lightningWeaponRot = 60;
			switching = false;
			prevWeapon = gameObject.GetComponent<WeaponSelection>().selectedWeapon;
		}
	}
	
	/// <summary>
	/// Angles fall until lightning reaches 0, then snap to the lightning rest pose.
	/// </summary>
	void AnimateIceToLightning() {
		if(lightningWeaponRot > 0) {
			fireWeaponRot -= weaponRotSpeed * Time.deltaTime;
			iceWeaponRot -= weaponRotSpeed * Time.deltaTime;
			lightningWeaponRot -= weaponRotSpeed * Time.deltaTime;
		}
		else {
			fireWeaponRot = 60;
			iceWeaponRot = -60;
			lightningWeaponRot = 0;
			switching = false;
			prevWeapon = gameObject.GetComponent<WeaponSelection>().selectedWeapon;
		}
	}
}
