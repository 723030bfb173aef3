/*
 * Runs one round of the bottle-sorting level. Start resets the round's GameManager counters, finds
 * HUD objects by name and hides them, then shows either the tutorial panel or the "ready" titles.
 * TitlesDisplay starts the SpawnRandom coroutine, which spawns pooled bottle prefabs every
 * SpawnTime seconds until Update sees BottlesRemain reach zero. Other objects report events
 * through the public methods; once BottlesDestroyed counts down to zero, CompleteDisplay shows the
 * result and saves. ShowEndLevelGUI then runs RunStars, which grades stars and points and turns on
 * the per-frame money count-up in Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class LevelControl : MonoBehaviour
{	
	/// <summary>
	/// Set true by TitlesDisplay and false by Update once BottlesRemain reaches zero; both the
	/// SpawnRandom loop and PauseGame's resume check it.
	/// </summary>
	private bool isSpawnning;
	public bool isTutorial;
	public bool isPointerArrow;
	bool gamePaused;
	public GameObject pointerHud;
	public GameObject armObject;
	
	
	public bool coffeeMode;
	/// <summary>
	/// Halved during coffee mode and set to zero while paused; PauseGame restores it from
	/// savedStartSpeed.
	/// </summary>
	public float levelStartSpeed;
	/// <summary>
	/// Copy of levelStartSpeed taken in Start so unpausing can restore it after PauseGame
	/// sets it to zero.
	/// </summary>
	float savedStartSpeed;
	/// <summary>
	/// Time.time when coffee mode began; Update ends coffee mode once coffeeHold seconds have
	/// passed since then.
	/// </summary>
	float startTime;
	
	/// <summary>
	/// Seeds BottlesRemain, totalBottles and BottlesDestroyed in Start, and is the denominator of
	/// the dropped percentage in RunStars.
	/// </summary>
	public int bottlesToPack = 20;
	public int coffeeHold = 10;
	public float SpawnTime = 3.2f;
	public List <GameObject> prefabList;
	public int maximumRepeatColor = 3;
	/// <summary>
	/// Counts how many times in a row the prefab just picked matched the previous pick; it resets
	/// to 0 when a different prefab comes up.
	/// </summary>
	int recurrsivebottlesSpawned;
	GameObject lastspawnbottle;
	GameObject TotalBGCork;
	GameObject TotalBGLeft;
	GameObject TotalBGRight;
	GameObject bottlesLeftGui;
	GameObject TotalGui;
	public GameObject levelHudGui;
	public GameObject tutorialGui;
	public GameObject continueButton;
	public AudioClip getReadyClip;
	public AudioClip perfectRoundClip;
	public AudioClip roundEndClip;
	public AudioClip bgmusicClip;
	public UISprite pauseIconSprite;
	GameObject pauseAlertGui;
	public AudioClip spawnsound;
	public AudioClip bottlePackedClip;
	public AudioClip bottleDroppedClip;
	public AudioClip bombClickedClip;
	public AudioClip giftCollect;
	public AudioClip doppedStarClip1;
	public AudioClip doppedStarClip2;
	public AudioClip doppedStarClip3;
	bool musicStoppped;
	int thislevelStars;
	public Transform machineparticle;
	GameObject readySprite;
	UISprite readyUISprite;
	GameObject completeSprite;
	public UISprite completeUISprite;
	/// <summary>
	/// Each number-sprite array is indexed by a crate's fill count, which CrateFill keeps in the
	/// range 0 to 5.
	/// </summary>
	string[] uiBlueSpriteName = {"game_zeroBlue", "game_oneBlue", "game_twoBlue", "game_threeBlue", "game_fourBlue", "game_fiveBlue"};
  	public UISprite blueNumberUISprite;
	string[] uiGreenSpriteName = {"game_zeroGreen", "game_oneGreen", "game_twoGreen", "game_threeGreen", "game_fourGreen", "game_fiveGreen"};
	public UISprite greenNumberUISprite;
	string[] uiRedSpriteName = {"game_zeroRed", "game_oneRed", "game_twoRed", "game_threeRed", "game_fourRed", "game_fiveRed"};
	public UISprite redNumberUISprite;
	string[] uiPinkSpriteName = {"game_zeroPink", "game_onePink", "game_twoPink", "game_threePink", "game_fourPink", "game_fivePink"};
	public UISprite pinkNumberUISprite;
	string[] uiYellowSpriteName = {"game_zeroYellow", "game_oneYellow", "game_twoYellow", "game_threeYellow", "game_fourYellow", "game_fiveYellow"};
	public UISprite yellowNumberUISprite;
	string[] uiBrownSpriteName = {"game_zeroBrown", "game_oneBrown", "game_twoBrown", "game_threeBrown", "game_fourBrown", "game_fiveBrown"};
	public UISprite brownNumberUISprite;
	GameObject star1Sprite;
	GameObject star2Sprite;
	GameObject star3Sprite;
	GameObject certificateSprite;
	GameObject postitSprite;
	GameObject daysSprite;
	UILabel daysLabel;
	public Transform starparticle;
	
	/// <summary>
	/// The indices follow CrateFill: 0 blue, 1 red, 2 green, 3 pink, 4 yellow, 5 brown.
	/// </summary>
	public Animation[] crateLid = new Animation [6];
	public Animation[] crateBox = new Animation [6];
	
	/// <summary>
	/// Bottles currently in each colour's crate. CrateFill raises it to 5 and resets it to 0 when
	/// the crate is packed; BombDestroyedCrate resets it to 0.
	/// </summary>
	public int CratePackedBlue;
	public int CratePackedGreen;
	public int CratePackedRed;
	public int CratePackedPink;
	public int CratePackedYellow;
	public int CratePackedBrown;
	
	Transform ClonedExplosion; 
	Transform ClonedExplosion1;
	Transform ClonedExplosion2;
	Transform ClonedExplosion3;
	Transform ClonedExplosion4;
	Transform Spawnpoint;
	/// <summary>
	/// While true, Update calls ScoreCounter every frame.
	/// </summary>
	bool scoreCounter;
	float xplooper;
	
	
	void Start ()
	{
		gamePaused = false;
		recurrsivebottlesSpawned = 0;
		lastspawnbottle = null;
		
		savedStartSpeed = levelStartSpeed;
		
		// Each object is looked up by its scene name. A missing object leaves its field null.
		if(GameObject.Find("UIPanel(Totals)") != null)
		{
			TotalGui = GameObject.Find("UIPanel(Totals)");
			
		}
		
		if(GameObject.Find("Sprite (BGCork)") != null)
		{
			TotalBGCork = GameObject.Find("Sprite (BGCork)");
			
		}
		
		if(GameObject.Find("TiledSprite (Left)") != null)
		{
			TotalBGLeft = GameObject.Find("TiledSprite (Left)");
			
		}
		
		if(GameObject.Find("TiledSprite (Right)") != null)
		{
			TotalBGRight = GameObject.Find("TiledSprite (Right)");
			
		}
		
		if(GameObject.Find("Sprite (Star01)") != null)
		{
			star1Sprite = GameObject.Find("Sprite (Star01)");
			
		}
		if(GameObject.Find("Sprite (Star02)") != null)
		{
			star2Sprite = GameObject.Find("Sprite (Star02)");
			
		}
		if(GameObject.Find("Sprite (Star03)") != null)
		{
			star3Sprite = GameObject.Find("Sprite (Star03)");
			
		}
		
		if(GameObject.Find("Sprite (postit)") != null)
		{
			postitSprite = GameObject.Find("Sprite (postit)");
			
		}
		
		if(GameObject.Find("Sprite (certified)") != null)
		{
			certificateSprite = GameObject.Find("Sprite (certified)");
			
		}
		
		if(GameObject.Find("PauseAlert") != null)
		{
			pauseAlertGui = GameObject.Find("PauseAlert");
			
		}
		if(GameObject.Find("Sprite (button_pause)") != null)
		{
			GameObject PauseIcon;
			PauseIcon = GameObject.Find("Sprite (button_pause)");
			pauseIconSprite = PauseIcon.GetComponent<UISprite>();
			// gamePaused was set false just above, so at start this always takes the else branch:
			// the "off" icon shows and the pause alert is hidden.
			if (gamePaused == true)
			{
				pauseIconSprite.spriteName = "button_pause";
				NGUITools.SetActive(pauseAlertGui, true);
			}
			else
			{
				pauseIconSprite.spriteName = "button_pauseoff";
				NGUITools.SetActive(pauseAlertGui, false);
			}
			
		}
		
		NGUITools.SetActive(tutorialGui, false);
		NGUITools.SetActive(continueButton, false);
		NGUITools.SetActive(star1Sprite, false);
		NGUITools.SetActive(star3Sprite, false);
		NGUITools.SetActive(star2Sprite, false);
		NGUITools.SetActive(postitSprite, false);
		NGUITools.SetActive(certificateSprite, false);
		
		// Counts rounds started in a row. BombDestroyedCrate sets it back to 0, and RunStars shows
		// it on the post-it.
		GameManager.Instance.shiftsclear = GameManager.Instance.shiftsclear + 1;
		
		daysSprite = GameObject.Find ("Label(days)");
		daysLabel = daysSprite.GetComponent<UILabel>();
		daysLabel.text = " " ;
		
		GameManager.Instance.Money = 0;
		GameManager.Instance.MoneyCounter = 0;
		thislevelStars = 0;
		scoreCounter = false;
		
		if (isPointerArrow == true)
		{
			NGUITools.SetActive(pointerHud, true);
		}
		
		coffeeMode = false;
		
		GameManager.Instance.CratesPacked = 0;
		
		CratePackedBlue = 0;
		CratePackedBrown = 0;
		CratePackedPink = 0;
		CratePackedRed = 0;
		CratePackedYellow = 0;
		CratePackedGreen = 0;
		
		NGUITools.SetActive(TotalGui, false);
		
		GameManager.Instance.BottlesPacked = 0;
		
		GameManager.Instance.BottlesRemain = bottlesToPack;
		GameManager.Instance.totalBottles = bottlesToPack;
		
		// Counts down once per bottle in BottleDestroyed. With bottlesToPack 20, the twentieth
		// call reaches 0 and ends the round.
		GameManager.Instance.BottlesDestroyed = GameManager.Instance.BottlesRemain;
		
		readySprite = GameObject.Find ("ReadySprite");
		readyUISprite = readySprite.GetComponent<UISprite>();
		readyUISprite.spriteName = "text_ready";
		readyUISprite.MakePixelPerfect();
		
		NGUITools.SetActive(readySprite, false);
		completeSprite = GameObject.Find ("CompleteSprite");
		completeUISprite = completeSprite.GetComponent<UISprite>();
		
		NGUITools.SetActive(completeSprite, false);

		
		if(GameObject.Find("bottlesLeftLabel") != null)
		{
			bottlesLeftGui = GameObject.Find("bottlesLeftLabel");
		}
		
		// On the tutorial path, spawning waits until CloseTutorialUI hides the panel and starts
		// TitlesDisplay.
		if (isTutorial == true)
		{
			TutorialDisplay();	
		}
		
		else
		{
			StartCoroutine(TitlesDisplay());
		}

	}
	
	void TutorialDisplay()
	{
		NGUITools.SetActive(tutorialGui, true);
	}
	
	public void TurnOffArrow()
	{
		if (pointerHud != null)
		{
			NGUITools.SetActive(pointerHud, false);
		}
		
		if (armObject != null)
		{
			ColorAnimate_magicSoda armScript = armObject.GetComponent<ColorAnimate_magicSoda>();
			armScript.isWorking = false;
		}
	}
	
	void CloseTutorialUI()
	{
		NGUITools.SetActive(tutorialGui, false);
		
			StartCoroutine(TitlesDisplay());
	}
	
	/// <summary>
	/// Shows "ready" for 5 seconds, then starts spawning and, unless GameManager has music stopped,
	/// loops the background music at volume 0.4.
	/// </summary>
	IEnumerator TitlesDisplay()
	{		
		NGUITools.SetActive(readySprite, true);
		audio.PlayOneShot(getReadyClip);
		yield return new WaitForSeconds (5);

		NGUITools.SetActive(readySprite, false);
		
		isSpawnning = true;
		// Started by name so that PauseGame's StopCoroutine("SpawnRandom") can stop it; Unity
		// stops only coroutines started by string with that string form.
		StartCoroutine("SpawnRandom");
		if (GameManager.Instance.musicStoppped == false)
		{
			audio.clip = bgmusicClip;
			audio.volume = 0.4f;
			audio.Play();
			audio.loop = true;
		}
		
		
	}
	
	void CompleteDisplay()
	{
		
		
		audio.Stop(); // Stop the background music playing
		
		// A round with no dropped bottles gets the "perfect" text, its clip and a star particle;
		// any drop gives the "round over" text instead.
		if(GameManager.Instance.BottlesDropped == 0)
		{
			completeUISprite.spriteName = "text_perfect";
			completeUISprite.MakePixelPerfect();	
			audio.PlayOneShot(perfectRoundClip);
			
			PoolManager.Pools["BottlesPool"].Spawn(starparticle, completeUISprite.transform.position, completeUISprite.transform.rotation);
		}
		else
		{
			completeUISprite.spriteName = "text_roundover";
			completeUISprite.MakePixelPerfect();	
			audio.PlayOneShot(roundEndClip);
		}
		
		
		NGUITools.SetActive(completeSprite, true);
		NGUITools.SetActive(continueButton, true);
		GameManager.Instance.SaveData();
		
	}
	
	/// <summary>
	/// Toggles pause. Pausing zeroes the speed and stops the spawn loop; resuming restores the
	/// saved speed (halved while coffee is on) and, if spawning had begun and not ended, starts a
	/// new SpawnRandom coroutine.
	/// </summary>
	void PauseGame()
	{
		if (gamePaused == false)
		{
			pauseIconSprite.spriteName = "button_pause";
			
			NGUITools.SetActive(pauseAlertGui, true);
			
			levelStartSpeed = 0f;
			gamePaused = true;
			StopCoroutine("SpawnRandom");
		}
		
		else
		{
			pauseIconSprite.spriteName = "button_pauseoff";
			
			NGUITools.SetActive(pauseAlertGui, false);
			
			// While coffee mode is on, the resumed speed is half the start speed. For example, a
			// saved speed of 4 resumes at 2.
			levelStartSpeed = coffeeMode ? savedStartSpeed * 0.5f : savedStartSpeed;
			gamePaused = false;
			if (isSpawnning)
				StartCoroutine("SpawnRandom");
			
		}
		
	}
	
	void ShowEndLevelGUI()
	{
		// Rewinding first makes the three end-level animations play from their first frame each
		// time this runs.
		TotalBGLeft.animation.Rewind("Endlevel_BGLeft");
  		TotalBGCork.animation.Rewind("Endlevel_BGCork");
  		TotalBGRight.animation.Rewind("Endlevel_BGRight");
													
		NGUITools.SetActive(TotalGui, true);
		NGUITools.SetActive(levelHudGui, false);	
		
		TotalBGCork.animation.Play("Endlevel_BGCork");
  		TotalBGLeft.animation.Play("Endlevel_BGLeft");
  		TotalBGRight.animation.Play("Endlevel_BGRight");	
		
		StartCoroutine(RunStars());	
		
	}
	
	IEnumerator RunStars()
	{
		// Drops as a percent of bottlesToPack. For example, 3 drops out of 20 is 15%, which passes
		// the 30 and 20 checks but not the 10 check, so the round earns 2 stars. Above 30% it
		// earns 0.
		double droppedPercentage = 100 * (double)GameManager.Instance.BottlesDropped / bottlesToPack;
		scoreCounter = true;
		
		
		if (droppedPercentage <= 30)
		{
			thislevelStars = 1;
			if (droppedPercentage <= 20)
			{
				thislevelStars = 2;
				
					if (droppedPercentage <= 10)
				{
					thislevelStars = 3;
				}
			}
			
		}
		
		// The stored star count for this level and stage is only ever raised, never lowered.
		int oldlevelstars = GameManager.Instance.levelStarsArray[GameManager.Instance.currentlevel, GameManager.Instance.currentstage];
		
		if (oldlevelstars < thislevelStars)
		{
			GameManager.Instance.levelStarsArray[GameManager.Instance.currentlevel, GameManager.Instance.currentstage] = thislevelStars;
		}
		
		GameManager.Instance.SaveData();
		
		// Stars are revealed one after another, each with its own wait, sound and particle, and
		// only as many as were earned.
		if (droppedPercentage <= 30)
		{
			NGUITools.SetActive(star1Sprite, true);
			yield return new WaitForSeconds (0.25f);
			 audio.PlayOneShot(doppedStarClip1);
			 PoolManager.Pools["BottlesPool"].Spawn(starparticle, star1Sprite.transform.position, star1Sprite.transform.rotation);
			
			
			if (droppedPercentage <= 20)
			{
				NGUITools.SetActive(star2Sprite, true);
				yield return new WaitForSeconds (0.6f);
				audio.PlayOneShot(doppedStarClip2);
			PoolManager.Pools["BottlesPool"].Spawn(starparticle, star2Sprite.transform.position, star2Sprite.transform.rotation);
			
					if (droppedPercentage <= 10)
					{
						NGUITools.SetActive(star3Sprite, true);
						yield return new WaitForSeconds (0.6f);
						audio.PlayOneShot(doppedStarClip3);
			PoolManager.Pools["BottlesPool"].Spawn(starparticle, star3Sprite.transform.position, star3Sprite.transform.rotation);
					}
			}
		}
			NGUITools.SetActive(postitSprite, true);
			daysLabel.text = GameManager.Instance.shiftsclear.ToString();
			
			// The round's money is multiplied by the crates packed. For example, 50 money with 3
			// crates becomes 150; with no crates it becomes 0.
			GameManager.Instance.Money = GameManager.Instance.Money * GameManager.Instance.CratesPacked;
			
			int oldlevelpoints = GameManager.Instance.levelPointsArray[GameManager.Instance.currentlevel, GameManager.Instance.currentstage];
			scoreCounter = true;
		
				// A new best score for this level and stage shows the certificate and is stored;
				// otherwise the old best stays.
				if (oldlevelpoints < GameManager.Instance.Money)
				{
					NGUITools.SetActive(certificateSprite, true);
					 yield return new WaitForSeconds (2.5f);
					 audio.PlayOneShot(doppedStarClip1);
				PoolManager.Pools["BottlesPool"].Spawn(starparticle, completeUISprite.transform.position, completeUISprite.transform.rotation);
					 
					GameManager.Instance.levelPointsArray[GameManager.Instance.currentlevel, GameManager.Instance.currentstage] = GameManager.Instance.Money;
				}
	
	
	
		GameManager.Instance.SaveData();
	}
	
	/// <summary>
	/// Raises MoneyCounter by 350 per second until it passes Money, then snaps it to Money and
	/// stops counting. A total of 700 takes about two seconds.
	/// </summary>
	void ScoreCounter()
	{
		if (GameManager.Instance.Money >= GameManager.Instance.MoneyCounter)
		{
			GameManager.Instance.MoneyCounter = (GameManager.Instance.MoneyCounter + Time.deltaTime * 350);
		}

		else
		{
			GameManager.Instance.MoneyCounter = GameManager.Instance.Money;
			scoreCounter = false;
		}

	}
		
	IEnumerator SpawnRandom()
	{
		while ((isSpawnning == true) && (gamePaused == false))
		
		{
			// Random.Range with int arguments excludes the upper bound, so any index in the list
			// can be picked.
			GameObject spawnbottle = prefabList[Random.Range(0, prefabList.Count)];

			if (spawnbottle == lastspawnbottle)
			{
				recurrsivebottlesSpawned++;
				// With maximumRepeatColor 3, a fourth pick of the same prefab in a row is thrown
				// away and picked again without waiting. Because the counter keeps climbing while
				// rejected, later picks of that prefab are also rejected until another colour
				// comes up; a list of one prefab has no other, so none is rejected.
				if (recurrsivebottlesSpawned >= maximumRepeatColor && prefabList.Count > 1)
				{
					continue;
				}
				
				
			}
			
			else
			{
				recurrsivebottlesSpawned = 0;
			}
			
			lastspawnbottle = spawnbottle;
			
			Transform myInstance = PoolManager.Pools["BottlesPool"].Spawn(spawnbottle.transform, transform.position, transform.rotation);
			
			// Only the six coloured bottle tags count against BottlesRemain; prefabs with any
			// other tag spawn without using up the level's total.
			if ((myInstance.gameObject.tag == "bottleRed") || (myInstance.gameObject.tag == "bottleYellow") || (myInstance.gameObject.tag == "bottlePink") || (myInstance.gameObject.tag == "bottleBrown") || (myInstance.gameObject.tag == "bottleBlue") || (myInstance.gameObject.tag == "bottleGreen"))
			{
				GameManager.Instance.BottlesRemain--;
			}
			
			// SpawnTime is read on every pass, so a coffee-mode change affects the next wait.
			yield return new WaitForSeconds(SpawnTime);
			
			
			
		}
		
	}
	
	public void BottlePacked (int MoneyToAdd)
	{
		GameManager.Instance.Money = GameManager.Instance.Money + MoneyToAdd;
		GameManager.Instance.BottlesPacked ++;
		
		audio.PlayOneShot(bottlePackedClip);
		
	}
	
	/// <summary>
	/// Adds money like BottlePacked but leaves BottlesPacked unchanged.
	/// </summary>
	public void MagicBottlePacked (int MoneyToAdd)
	{
		GameManager.Instance.Money = GameManager.Instance.Money + MoneyToAdd;
		audio.PlayOneShot(bottlePackedClip);
		
	}	
	
	/// <summary>
	/// Each colour branch raises the count from 0 through 5 and updates the number sprite. The next
	/// call after 5 plays the crate animation, resets the count to 0 and adds one to CratesPacked.
	/// A colour string that matches no branch changes nothing.
	/// </summary>
	public void CrateFill(string color)
	{
		if(color == "blue")
		{
			if(CratePackedBlue <=4)
		{
			CratePackedBlue = CratePackedBlue + 1;
  			blueNumberUISprite.spriteName = uiBlueSpriteName[CratePackedBlue];
		}
		
		else
		{
				StartCoroutine(CrateAnimPlay(0));
				CratePackedBlue = 0;
	  			GameManager.Instance.CratesPacked ++;
	  			blueNumberUISprite.spriteName = uiBlueSpriteName[CratePackedBlue];
		}
		}
		
		if(color == "red")
		{
			if(CratePackedRed <=4)
		{
			CratePackedRed = CratePackedRed + 1;
  			redNumberUISprite.spriteName = uiRedSpriteName[CratePackedRed];
		}
		
		else
		{
				StartCoroutine(CrateAnimPlay(1));
				CratePackedRed = 0;
	  			GameManager.Instance.CratesPacked ++;
	  			redNumberUISprite.spriteName = uiRedSpriteName[CratePackedRed];
		}
		}
		if(color == "green")
		{
			if(CratePackedGreen <=4)
		{
			CratePackedGreen = CratePackedGreen + 1;
  			greenNumberUISprite.spriteName = uiGreenSpriteName[CratePackedGreen];
		}
		
		else
		{
				StartCoroutine(CrateAnimPlay(2));
				CratePackedGreen = 0;
	  			GameManager.Instance.CratesPacked ++;
	  			greenNumberUISprite.spriteName = uiGreenSpriteName[CratePackedGreen];
		}
		}
		
		if(color == "pink")
		{
			if(CratePackedPink <=4)
		{
			CratePackedPink = CratePackedPink + 1;
  			pinkNumberUISprite.spriteName = uiPinkSpriteName[CratePackedPink];
		}
		
		else
		{
				StartCoroutine(CrateAnimPlay(3));
				CratePackedPink = 0;
	  				GameManager.Instance.CratesPacked ++;
	  				pinkNumberUISprite.spriteName = uiPinkSpriteName[CratePackedPink];
		}
		}
		
		if(color == "yellow")
		{
			if(CratePackedYellow <=4)
		{
			CratePackedYellow = CratePackedYellow + 1;
  			yellowNumberUISprite.spriteName = uiYellowSpriteName[CratePackedYellow];
		}
		
		else
		{
				StartCoroutine(CrateAnimPlay(4));
				CratePackedYellow = 0;
	  				GameManager.Instance.CratesPacked ++;
	  				yellowNumberUISprite.spriteName = uiYellowSpriteName[CratePackedYellow];
		}
		}
		
		if(color == "brown")
		{
			if(CratePackedBrown <=4)
		{
			CratePackedBrown = CratePackedBrown + 1;
  			brownNumberUISprite.spriteName = uiBrownSpriteName[CratePackedBrown];
		}
		
		else
		{
				StartCoroutine(CrateAnimPlay(5));
				CratePackedBrown = 0;
	  				GameManager.Instance.CratesPacked ++;
	  				brownNumberUISprite.spriteName = uiBrownSpriteName[CratePackedBrown];
		}
		}
		
		
	}
	
	public void BottleDropped ()
	{
		GameManager.Instance.BottlesDropped ++;
		audio.PlayOneShot(bottleDroppedClip);
	}
	
	public void BottleDestroyed ()
	{
		GameManager.Instance.BottlesDestroyed --;
		if (GameManager.Instance.BottlesDestroyed <= 0)
		{
			CompleteDisplay();
		}
		
		
		
		
	}
	
	/// <summary>
	/// The lid speed is set back to 1 because the previous run of this coroutine left it at -1.
	/// </summary>
	IEnumerator CrateAnimPlay (int crateVal)
	{
		
		crateLid[crateVal]["CrateLid_close"].speed = 1.0f;
		crateLid[crateVal].Play("CrateLid_close");
  		crateBox[crateVal].Play("CratePacked_close");
		
		// Waits the length of the box-closing clip before the crate reappears.
		yield return new WaitForSeconds(crateBox[crateVal]["CratePacked_close"].clip.length);
  		
		crateBox[crateVal].Rewind("CratePacked_close");
  		crateBox[crateVal].Play("CrateAppear_open");

		// Starting at the clip's end with speed -1 plays the lid animation backwards, so the lid
		// opens again.
		crateLid[crateVal]["CrateLid_close"].time = crateLid[crateVal] ["CrateLid_close"].length;
		crateLid[crateVal]["CrateLid_close"].speed = -1.0f;
		crateLid[crateVal].Play("CrateLid_close");
	}
	
	/// <summary>
	/// A bomb hitting a crate counts as a drop, resets the shift streak and empties that colour's
	/// crate without adding to CratesPacked.
	/// </summary>
	public void BombDestroyedCrate (string cratecolor)
	{
		GameManager.Instance.BottlesDropped ++;
		audio.PlayOneShot(bombClickedClip);
		
		GameManager.Instance.shiftsclear = 0;
		
		if(cratecolor == "EndBlue")
		{
			CratePackedBlue = 0;
  			blueNumberUISprite.spriteName = uiBlueSpriteName[CratePackedBlue];
		}
		
		if(cratecolor == "EndGreen")
		{
			CratePackedGreen = 0;
  			greenNumberUISprite.spriteName = uiGreenSpriteName[CratePackedGreen];
		}
		
		if(cratecolor == "EndRed")
		{
			CratePackedRed = 0;
  			redNumberUISprite.spriteName = uiRedSpriteName[CratePackedRed];
		}
		
		if(cratecolor == "EndPink")
		{
			CratePackedPink = 0;
  			pinkNumberUISprite.spriteName = uiPinkSpriteName[CratePackedPink];
		}
		
		if(cratecolor == "EndYellow")
		{
			CratePackedYellow = 0;
  			yellowNumberUISprite.spriteName = uiYellowSpriteName[CratePackedYellow];
		}
		
		if(cratecolor == "EndBrown")
		{
			CratePackedBrown = 0;
  			brownNumberUISprite.spriteName = uiBrownSpriteName[CratePackedBrown];
		}
		
		
		
		
		
	}
	
	
	public void BombClicked()
	{
		audio.PlayOneShot(bombClickedClip);
	}
	
	public void GiftDestroyed()
	{
		audio.PlayOneShot(giftCollect);
	}
	
	public void ActivateCoffeeMode()
	{
		coffeeMode = true;
		
		startTime = Time.time;
		
		// Halves the speed and doubles the spawn interval; Update reverses both after coffeeHold
		// seconds. For example, SpawnTime 3.2 becomes 6.4 and later returns to 3.2.
		levelStartSpeed = levelStartSpeed * 0.5f;
		SpawnTime = SpawnTime * 2.0f;
		
	}
	
	void Update()
	{
		if (GameManager.Instance.BottlesRemain <= 0)
		{
			    isSpawnning = false;
		}
		
		
		if (coffeeMode == true)
		{
			if (Time.time > startTime + coffeeHold)
   			{
				levelStartSpeed = levelStartSpeed * 2.0f;
				SpawnTime = SpawnTime * 0.5f;
				coffeeMode = false;
			}
		}
		
		
		
		if (scoreCounter == true)
		{
			ScoreCounter();
		}
		

	}
	
}
